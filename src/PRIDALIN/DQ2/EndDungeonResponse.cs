/*
 * Serializable reply giving success, fastest time, completion count and attempt count for one
 * dungeon.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class EndDungeonResponse: BaseServerResponse
	{
		public bool success;
		public long fastestTimeMiliseconds;
		public int completedTimes;
		public int attempts;
		public int dungeonDefId;
	}
}
