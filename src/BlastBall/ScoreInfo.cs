/*
 * Holds the totals from one scoring event: row count, special orb count, points, and parallel
 * arrays of row centers with their sizes. Results from several events are merged with the +
 * operator, which sums the counters and concatenates the arrays. The zero instance has null arrays
 * and serves as the starting value for such sums.
 */
using System.Linq;
using UnityEngine;

namespace BlastBall
{
    public class ScoreInfo
    {
        public const int Endless = 0;
        public const int Versus = 1;
        public const int SoloScenario = 2;
        public const int VersusScenario = 3;

        /// <summary>
        /// Adding zero to another ScoreInfo leaves its counters and arrays unchanged in content.
        /// </summary>
        public static readonly ScoreInfo zero = new ScoreInfo(0, 0, 0, null, null);

        public int rows;
        public int specialOrbs;
        public int score;
        /// <summary>
        /// Parallel with sizes: entry j of sizes belongs to the row whose center is entry j here.
        /// </summary>
        public Position[] rowCenters;
        public int[] sizes;

        public ScoreInfo(int rows, int specialOrbs, int score, Position[] centers, int[] sizes)
        {
            this.rows = rows;
            this.specialOrbs = specialOrbs;
            this.score = score;
            rowCenters = centers;
            this.sizes = sizes;
        }

        public static ScoreInfo operator +(ScoreInfo score1, ScoreInfo score2)
        {
            // A null array counts as empty, so either operand may come from zero.
            int rowCenterNewCount = (score1.rowCenters == null ? 0 : score1.rowCenters.Count()) + (score2.rowCenters == null ? 0 : score2.rowCenters.Count());
            Position[] newRowCenters = null;
            int[] newSizes = null;

            // When neither side has centers, both result arrays stay null instead of empty.
            if (rowCenterNewCount > 0)
            {
                newRowCenters = new Position[rowCenterNewCount];
                newSizes = new int[rowCenterNewCount];

                int i = 0;
                if (score1.rowCenters != null)
                {
                    for (int j = 0; j < score1.rowCenters.Count(); j++)
                    {
                        newRowCenters[i] = score1.rowCenters[j];
                        // Requires score1.sizes to be at least as long as score1.rowCenters.
                        newSizes[i] = score1.sizes[j];
                        i++;
                    }
                }

                if (score2.rowCenters != null)
                {
                    for (int j = 0; j < score2.rowCenters.Count(); j++)
                    {
                        // Entries from score2 follow those from score1, e.g. two centers plus one
                        // gives three, with score2's center at index 2.
                        newRowCenters[i] = score2.rowCenters[j];
                        newSizes[i] = score2.sizes[j];
                        i++;
                    }
                }
            }

            return new ScoreInfo(score1.rows + score2.rows,
                                 score1.specialOrbs + score2.specialOrbs,
                                 score1.score + score2.score,
                                 newRowCenters,
                                 newSizes);
        }
    }
}
