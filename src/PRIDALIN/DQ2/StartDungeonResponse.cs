/*
 * Serializable reply to a dungeon start, with success and a Unix timestamp.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class StartDungeonResponse: BaseServerResponse
	{
		public bool success;
		public int freePlayTimestampUnix;
	}
}
