using System;
using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// What the angler has caught: the best score per kind of fish and the number landed.
    /// </summary>
    [Serializable]
    public class AnglerData
    {
        public Dictionary<int, int> bestScores = new Dictionary<int, int>();
        public int fishLanded;

        /// <summary>
        /// True when the fish beats the best score kept for its kind; it then becomes the best.
        /// </summary>
        public bool IsNewBest(FishInstance fish)
        {
            int score = fish.CalculateScore();
            int best;
            if (bestScores.TryGetValue(fish.defId, out best) && score <= best)
            {
                return false;
            }

            bestScores[fish.defId] = score;
            return true;
        }
    }
}
