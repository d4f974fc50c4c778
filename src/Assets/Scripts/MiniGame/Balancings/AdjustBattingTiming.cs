/*
 * Turns a contact rating into the positions of the batting timing lines. Three zone widths grow
 * with contact along piecewise-linear curves, each as a fraction of totalTimingPhysicalLength. The
 * lines are laid out by stepping back from the end line: first late, then perfect, good and early,
 * each one zone width before the last. The too-early line sits at a fixed 20% past the start line.
 */
using UnityEngine;

public class AdjustBattingTiming
{
    private const float PERFECT_MIN = 0.03f;
    private const float PERFECT_MAX = 0.1f;

    private const float GOOD_MIN = 0.1f;
    private const float GOOD_MAX = 0.24f;

    private const float EARLY_MIN = 0.08f;
    private const float EARLY_MAX = 0.18f;

    private float timingStartLine;
    private float timingEndLine;
    private float totalTimingPhysicalLength;

    /// <summary>
    /// Takes the end line before the start line, so callers must pass them in that order.
    /// </summary>
    public AdjustBattingTiming(float timingEndLine, float timingStartLine, float totalTimingPhysicalLength)
    {
        this.timingStartLine = timingStartLine;
        this.timingEndLine = timingEndLine;
        this.totalTimingPhysicalLength = totalTimingPhysicalLength;
    }

    public BattingTimingLine AdjustTimingState(int contactValue)
    {
        float perfectRatio = PERFECT_MIN;
        float goodRatio = GOOD_MIN;
        float earlyRatio = EARLY_MIN;


        //formula for contact 
        // 0-60 : ((0.007/60) * value) + PERFET_MIN
        // (0.1 - 0.037)/30 * value + 0.037
        if (contactValue < 60)
        {
            // Perfect width runs from 0.03 at contact 0 to about 0.034 just below 60, then from
            // 0.037 at 60 to 0.1 at 100.
            perfectRatio = PERFECT_MIN + 0.007f * contactValue * 0.01f;
        }
        else
        {
            float val = contactValue - 60;
            perfectRatio = 0.037f + (0.063f * val / 40f);
        }


        if (contactValue < 30)
        {
            // Good width is 0.1 plus a small slope below 30, runs from 0.114 to 0.24 between 30
            // and 60, and stays fixed at 0.24 from 60 on.
            goodRatio = GOOD_MIN + 0.014f * contactValue * 0.01f;
        }
        else if (contactValue < 60)
        {
            float val = contactValue - 30;
            goodRatio = 0.114f + ((GOOD_MAX - 0.114f) * val / 30f);
        }
        else
        {
            goodRatio = GOOD_MAX;
        }

        if(contactValue < 30)
        {
            // Early width climbs linearly from 0.08 at contact 0 to 0.18 at 30 and stays there.
            earlyRatio = EARLY_MIN + (EARLY_MAX - EARLY_MIN) * contactValue/30f;
        }
        else
        {
            earlyRatio = EARLY_MAX;
        }


        BattingTimingLine battingTimingLine = new BattingTimingLine();

        // Example with contact 60, end 10 and length 10: late 9, perfect 8.63, good 6.23, early
        // 4.43. The too-early line ignores contact and is start + 2.
        battingTimingLine.timingLateLine = timingEndLine - 0.1f * totalTimingPhysicalLength;
        battingTimingLine.timingPerfectLine = battingTimingLine.timingLateLine - perfectRatio * totalTimingPhysicalLength;
        battingTimingLine.timingGoodLine = battingTimingLine.timingPerfectLine - goodRatio * totalTimingPhysicalLength;
        battingTimingLine.timingEarlyLine = battingTimingLine.timingGoodLine - earlyRatio * totalTimingPhysicalLength;
        battingTimingLine.timingTooEarlyLine = timingStartLine + 0.2f * totalTimingPhysicalLength;

        return battingTimingLine;
    }
}
