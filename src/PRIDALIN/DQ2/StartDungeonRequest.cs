/*
 * Serializable, authenticated request to start a dungeon, identified by definition id.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class StartDungeonRequest: AuthenticatedServerRequest
	{
		public int dungeonDefId;
		public bool foundNaturally = false;
	}
}
