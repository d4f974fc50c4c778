/*
 * Derives bowling-meter zone speeds and green-zone sizes from a bowler's accuracy on a 0–100
 * scale. Higher accuracy slows each zone linearly: slow goes from 0.8 to 0.5, medium from 1.3 to
 * 1.0 and fast from 1.8 to 1.4. Each green zone widens, doubling at accuracy 100.
 */
using UnityEngine;

public class AdjustBowlingTiming
{
    private const float SLOW_SPEED_MAX = 0.8f;
    private const float SLOW_SPEED_MIN = 0.5f;

    private const float MEDIUM_SPEED_MAX = 1.3f;
    private const float MEDIUM_SPEED_MIN = 1.0f;

    private const float FAST_SPEED_MAX = 1.8f;
    private const float FAST_SPEED_MIN = 1.4f;

    private const float SLOW_GREEN_MAX = 0.4f;
    private const float SLOW_GREEN_MIN = 0.2f;

    private const float MEDIUM_GREEN_MAX = 0.4f;
    private const float MEDIUM_GREEN_MIN = 0.2f;

    private const float FAST_GREEN_MAX = 0.2f;
    private const float FAST_GREEN_MIN = 0.1f;

    public BowlingMeterSpeed GetBowlingMeterSpeedConfig(Minigame.Bowler bowler)
    {
        BowlingMeterSpeed bowlingMeterSpeed = new BowlingMeterSpeed();

        // Example at accuracy 50: slow 0.65, medium 1.15, fast 1.6.
        bowlingMeterSpeed.slowZoneSpeed = SLOW_SPEED_MAX - (0.3f * bowler.accuracy * 0.01f);
        bowlingMeterSpeed.mediumZoneSpeed = MEDIUM_SPEED_MAX - ((MEDIUM_SPEED_MAX - MEDIUM_SPEED_MIN) * bowler.accuracy * 0.01f);
        bowlingMeterSpeed.fastZoneSpeed = FAST_SPEED_MAX - ((FAST_SPEED_MAX - FAST_SPEED_MIN) * bowler.accuracy * 0.01f);

       

        return bowlingMeterSpeed;
    }

    public BowlingMeterGreenZone GetBowlingMeterGreenZones(Minigame.Bowler bowler)
    {
        BowlingMeterGreenZone bowlingMeterGreenZone = new BowlingMeterGreenZone();

        // Each zone is its MIN value scaled by 1 + accuracy/100, so at accuracy 50 fast is 0.15
        // and medium and slow are 0.3. Accuracy above 100 goes past the MAX constants, since
        // nothing clamps it.
        bowlingMeterGreenZone.fastPercentile = (FAST_GREEN_MIN) + (FAST_GREEN_MIN * bowler.accuracy * 0.01f);

        bowlingMeterGreenZone.mediumPercentile = MEDIUM_GREEN_MIN + MEDIUM_GREEN_MIN * bowler.accuracy * 0.01f;

        bowlingMeterGreenZone.slowPercentile = SLOW_GREEN_MIN + SLOW_GREEN_MIN * bowler.accuracy * 0.01f;

        return bowlingMeterGreenZone;
    }
}
