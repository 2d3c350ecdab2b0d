/*
 * Authenticated request that adds no fields beyond those of its base class.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class SpeedUpUnlockDungeonRequest: AuthenticatedServerRequest
	{
		
	}
}
