/*
 * Serializable, authenticated request payload naming one dungeon definition by id.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class DiscoveredDungeonRequest: AuthenticatedServerRequest
	{
		public int dungeonDefId;
	}
}
