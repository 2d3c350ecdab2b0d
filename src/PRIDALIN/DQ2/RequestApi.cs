/*
 * Serializable message classes for minigame calls to a server: each request class extends
 * AuthenticatedServerRequest and each response extends BaseServerResponse, adding a success flag
 * and call-specific fields. Rewards travel as RewardData, shared by the bonus-claim and
 * end-of-game responses, and RewardData can contain chest rewards that each carry their own
 * RewardData.
 */
using System;

namespace PRIDALIN.DQ2 {
    [Serializable]
    public class ChestRewardInst {
        public int chestDefId;
        public int level;
        /// <summary>
        /// A chest's reward is a full RewardData, which may itself list further chest rewards, so
        /// reward data can nest.
        /// </summary>
        public RewardData rewardData;
    }


    [Serializable]
    public class RewardData {
        public bool valid;
        public KeyItemInst[] keyItems;
        public ItemInst[] items;
        public ToolInst[] tools;
        public GearInstance[] gear;
        public GearInstance[] pendingGear;
        public ChestRewardInst[] chestRewardInsts;
        public int xp;
        public int gems;
        public int gold;
        public CharacterLevelUpData levelUpData;
        public long newGoldBalance;
        public long newGemBalance;

        /// <summary>
        /// Reports empty only when every collection is null or empty, xp, gold and gems are zero,
        /// and levelUpData is null or itself empty. The valid flag, newGoldBalance and
        /// newGemBalance are not checked, so data carrying only new balances still reports empty.
        /// </summary>
        public bool IsEmpty() {
            return keyItems.IsNullOrEmpty() && items.IsNullOrEmpty() && tools.IsNullOrEmpty() && gear.IsNullOrEmpty() && pendingGear.IsNullOrEmpty() && chestRewardInsts.IsNullOrEmpty() && xp == 0 && gold == 0 && gems == 0 && (levelUpData == null || levelUpData.IsEmpty());
        }
    }


    /// <summary>
    /// Carries no fields beyond those inherited from AuthenticatedServerRequest.
    /// </summary>
    [Serializable]
    public class ClaimMinigameBonusRequest : AuthenticatedServerRequest {
    }


    [Serializable]
    public class ClaimMinigameBonusResponse : BaseServerResponse {
        public bool success;
        public RewardData rewardData;
    }


    [Serializable]
    public class SpeedUpUnlockMinigameRequest : AuthenticatedServerRequest {
    }


    [Serializable]
    public class SpeedUpUnlockMinigameResponse : BaseServerResponse {
        public bool success;
        public bool purchasedSpeedUp;
        public int openedAfterUnixTimestamp;
        public int freePlayCharges;
        public long newGemBalance;
    }


    [Serializable]
    public class StartMinigameRequest : AuthenticatedServerRequest {
        public int minigameDefId;
    }


    [Serializable]
    public class StartMinigameResponse : BaseServerResponse {
        public bool success;
        public int freePlayTimestampUnix;
        public int bonusPlayCount;
        public int freePlayCharges;
    }


    [Serializable]
    public class DiscoveredMinigameRequest : AuthenticatedServerRequest {
        public int minigameDefId;
    }


    [Serializable]
    public class DiscoveredMinigameResponse : BaseServerResponse {
        public bool success;
        public int freePlayCharges;
        public MinigameInst minigameInst;
    }


    [Serializable]
    public class EndMinigameRequest : AuthenticatedServerRequest {
        public int minigameDefId;
        public int score;
    }


    [Serializable]
    public class EndMinigameResponse : BaseServerResponse {
        public bool success;
        public RewardData rewardData;

        // minigame
        public int minigameDefId;
        public int prizeResetTimestampUnix;
        public int[] claimedPrizeIds;
        public OneTimePrizeInst[] oneTimePrizeInsts;
    }
}
