/*
 * Serializable reply to a speed-up unlock: purchase outcome, opening time and new gem balance.
 */
using System;

namespace PRIDALIN.DQ2
{
	[Serializable]
	public class SpeedUpUnlockDungeonResponse: BaseServerResponse
	{
		public bool success;
		public bool purchasedSpeedUp;
		public int openedAfterUnixTimestamp;
		public long newGemBalance;
	}
}
