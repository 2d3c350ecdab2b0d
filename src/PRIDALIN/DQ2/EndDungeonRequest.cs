/*
 * Serializable, authenticated request reporting a dungeon's id, run duration and completion.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class EndDungeonRequest: AuthenticatedServerRequest
	{
		/// <summary>
		/// Static, so one value is shared process-wide and isn't serialized.
		/// </summary>
		public static bool inRequest;
		
		public int dungeonDefId;
		public long runTimeInMiliseconds;
		public bool completed;
		
	}
}
