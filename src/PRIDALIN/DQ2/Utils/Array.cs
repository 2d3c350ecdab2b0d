/*
 * Weights picks an index at random, weighted by its value. With weights 2 and 1 the total is 3:
 * rolls 0 and 1 give index 0, and roll 2 gives index 1.
 */
using UnityEngine;

namespace PRIDALIN.DQ2.Utils
{
    public static class Array
    {
        /// <summary>
        /// An index picked at random, each in proportion to its weight.
        /// </summary>
        public static int Weights(int[] weights)
        {
            int total = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                total += weights[i];
            }

            int roll = Random.Range(0, total);
            for (int i = 0; i < weights.Length; i++)
            {
                roll -= weights[i];
                if (roll < 0)
                {
                    return i;
                }
            }
            // Reached only when the roll never drops below zero, as when every weight is 0.
            return weights.Length - 1;
        }
    }
}
