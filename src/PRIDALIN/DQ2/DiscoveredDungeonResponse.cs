/*
 * Serializable server reply with a success flag and the matching dungeon instance.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class DiscoveredDungeonResponse: BaseServerResponse
	{
		public bool success;
		public DungeonInst dungeonInst;
	}
}
