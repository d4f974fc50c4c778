/*
 * Picks an AI batsman's timing for one ball by rolling a whole number and walking four stacked
 * bands whose widths depend on contact. Higher contact narrows the early-miss, too-early and early
 * bands and widens the perfect band, so more rolls land on PERFECT or the GOOD remainder.
 */
using UnityEngine;

public class AIBatsmanTiming
{
    private const int MISS_MIN = 9;
    private const int MISS_MAX = 15;

    private const int TOO_EARLY_MIN = 15;
    private const int TOO_EARLY_MAX = 20;

    private const int EARLY_MIN = 20;
    private const int EARLY_MAX = 25;

    private const int PERFECT_MIN = 6;
    private const int PERFECT_MAX = 10;

    public BallTimingState GetTimingState(int contact)
    {
        int earlyMissValue = MISS_MAX - (int)(0.06f * contact);
        int tooEarlyMissValue = TOO_EARLY_MAX - (int)(0.05f * contact);
        int earlyMissSpace = EARLY_MAX - (int)(0.05f * contact);
        int perfectMissSpace = PERFECT_MIN + (int)(0.04f * contact);

        // Int Random.Range excludes its maximum, so the roll is 0 to 99. With contact 0 the bands
        // are 15, 20, 25 and 6 wide: EARLY_MISS below 15, TOO_EARLY below 35, EARLY below 60,
        // PERFECT below 66 and GOOD for 66 to 99.
        int tempContact = Random.Range(0, 100);

        if (tempContact < earlyMissValue)
        {
            return BallTimingState.EARLY_MISS;
        }
        else
        {
            if (tempContact < earlyMissValue + tooEarlyMissValue)
            {
                return BallTimingState.TOO_EARLY;
            }
            else
            {
                if (tempContact < earlyMissValue + tooEarlyMissValue + earlyMissSpace)
                {
                    return BallTimingState.EARLY;
                }
                else
                {
                    if (tempContact < earlyMissValue + tooEarlyMissValue + earlyMissSpace + perfectMissSpace)
                    {
                        return BallTimingState.PERFECT;
                    }
                    else
                    {
                        return BallTimingState.GOOD;
                    }
                }
            }
        }
    }
}
