/*
 * Converts a shot input into power, altitude and angle. The batsman's power skill sets a ceiling
 * between 5 and 8, and the power meter places the shot between 4 and that ceiling. Ground-shot and
 * timing multipliers are then applied one after another, and early timings also push the angle off
 * course.
 */
using UnityEngine;
using Minigame;

public class MinigameBattingPower
{
	private const float BASE_POWER_MIN = 5f;
    private const float BASE_POWER_MAX = 8f;

    private const float MINIMUM_SHOT_POWER = 4f;

    private const float PERFECT_BOOST = 0.3f;
    private const float EARLY_BOOST = -0.2f;
    private const float TOO_EARLY_BOOST = -0.4f;
    private const float GROUND_SHOT_BOOST = 0.3f;

    private const int EARLY_ANGLE_DEVIATION = 10;
    private const int TOO_EARLY_ANGLE_DEVIATION = 20;

  

    public MinigameShotData GetShotPower(int skillPower, Minigame.ShotData shotData)
    {
        float maxPower = (BASE_POWER_MIN + (BASE_POWER_MAX - BASE_POWER_MIN) * skillPower * 0.01f);
        // Example: skill 50 gives a ceiling of 6.5. A meter of 0.5 then gives 5.25, a ground shot
        // raises it to 6.825 and PERFECT timing to 8.8725.
        float achievedPower = MINIMUM_SHOT_POWER + (maxPower - MINIMUM_SHOT_POWER) * shotData.powerMeter;
        float achievedAngle = shotData.shotAngle;

        float normalizedAltitude = 0;

        //for ground shot
        if (shotData.isSlog)
        {
            // Slogs get an altitude from 0.4 to 1 depending on the meter, with no power boost.
            // Ground shots keep altitude 0 and gain 30% power.
            normalizedAltitude = (0.4f + 0.6f * shotData.powerMeter);
        }
        else
        {
            achievedPower += achievedPower * GROUND_SHOT_BOOST;
        }

        //ball timing basic boost
        if(shotData.timingState == BallTimingState.PERFECT)
        {
            // GOOD, EARLY_MISS and any other timing leave power and angle unchanged.
            achievedPower += achievedPower * PERFECT_BOOST;
        }
        else if(shotData.timingState == BallTimingState.EARLY)
        {
            achievedPower += achievedPower * EARLY_BOOST;
            // This is the int overload of Random.Range, so the angle shifts by a whole number
            // between the two bounds.
            achievedAngle += Random.Range(EARLY_ANGLE_DEVIATION, -10);
        }
        else if (shotData.timingState == BallTimingState.TOO_EARLY)
        {
            achievedPower += achievedPower * TOO_EARLY_BOOST;
            achievedAngle += Random.Range(TOO_EARLY_ANGLE_DEVIATION, -20);
        }

        MinigameShotData miniGameShotData = new MinigameShotData();

        miniGameShotData.achievedPower = achievedPower;
        miniGameShotData.achievedAltitude = normalizedAltitude;
        miniGameShotData.achievedShotAngle = achievedAngle;

        return miniGameShotData;
    }
}
