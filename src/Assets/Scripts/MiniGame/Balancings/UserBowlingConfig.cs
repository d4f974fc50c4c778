/*
 * Supplies the speed and swing limits for a human-controlled bowler and converts a chosen speed
 * percentile into an actual speed. Stamina (0–100) raises the top speed from the weakest maximum
 * to the full maximum. Accuracy scales both swing limits from zero up to their full values. Pacers
 * and spinners use separate constants, and GetBallPhysicalValues reuses GetBallRating to produce
 * display numbers.
 */
using UnityEngine;
using Minigame;

public class UserBowlingConfig
{
    const float PACER_SWING_MIN = -0.5f;
    const float PACER_SWING_MAX = 1f;

    const float SPINNER_SWING_MIN = -1.5f;
    const float SPINNER_SWING_MAX = 2.5f;

    const float PACER_SPEED_MIN = 10f;
    const float PACER_SPEED_MAX_WEAKEST = 14f;
    const float PACER_SPEED_MAX = 16f;

    const float SPINNER_SPEED_MIN = 7f;
    const float SPINNER_SPEED_MAX_WEAKEST = 11f;
    const float SPINNER_SPEED_MAX = 13f;

    const float MAX_SPEED_REPRESENTATION_KM = 160;
    const float MAX_ANGLE_REPRESENTATION_DEG = 90;

    public UserBallRating GetBallRating(Minigame.Bowler bowler)
    {
        // Example: a pacer with stamina 50 and accuracy 50 gets speed 10 to 15 and swing -0.25 to
        // 0.5.
        return new UserBallRating
        {
            maxSpeed = (bowler.bowlerType == Minigame.BowlerType.PACER) ? GetMaxSpeedForPacer(bowler.stamina) : GetMaxSpeedForSpinner(bowler.stamina),
            minSpeed = (bowler.bowlerType == Minigame.BowlerType.PACER) ? PACER_SPEED_MIN : SPINNER_SPEED_MIN,

            maxSwing = (bowler.bowlerType == Minigame.BowlerType.PACER) ? GetMaxSwingPacer(bowler.accuracy) : GetMaxSwingSpinner(bowler.accuracy),
            minSwing = (bowler.bowlerType == Minigame.BowlerType.PACER) ? GetMinSwingPacer(bowler.accuracy) : GetMinSwingSpinner(bowler.accuracy),
        };
    }

    public UserBallPhysicalValues GetBallPhysicalValues(Minigame.Bowler bowler)
    {
        UserBallRating ballRating = GetBallRating(bowler);
        // Both types scale speed against the pacer maximum, so a full-stamina pacer shows 160 and
        // a full-stamina spinner 130. Swing is the width of the swing range times -20, so a pacer
        // at accuracy 100 gets -30.
        float maxAngleDeg = -20f;

        //temp values 
        return new UserBallPhysicalValues
        {
            speedInKm = ballRating.maxSpeed * MAX_SPEED_REPRESENTATION_KM / PACER_SPEED_MAX,
            swingInDegree = maxAngleDeg * (ballRating.maxSwing - ballRating.minSwing)
        };
    }

    public float GetBallSpeed(Minigame.Bowler bowler, float speedPercentile)
    {
        float maxSpeed = bowler.bowlerType == Minigame.BowlerType.PACER ? GetMaxSpeedForPacer(bowler.stamina) : GetMaxSpeedForSpinner(bowler.stamina);
        float minSpeed = bowler.bowlerType == Minigame.BowlerType.PACER ? PACER_SPEED_MIN : SPINNER_SPEED_MIN;

        // speedPercentile is expected to be 0 to 1 but is not clamped. A pacer with stamina 50 and
        // percentile 0.5 gets 10 + 5 × 0.5 = 12.5.
        return minSpeed + (maxSpeed - minSpeed) * speedPercentile;
    }

    private float GetMaxSpeedForPacer(float stamina)
    {
        // 14 at stamina 0, 16 at 100.
        return PACER_SPEED_MAX_WEAKEST + ((PACER_SPEED_MAX - PACER_SPEED_MAX_WEAKEST) * stamina * 0.01f);
    }

    private float GetMaxSpeedForSpinner(float stamina)
    {
        // 11 at stamina 0, 13 at 100.
        return SPINNER_SPEED_MAX_WEAKEST + ((SPINNER_SPEED_MAX - SPINNER_SPEED_MAX_WEAKEST) * stamina * 0.01f);
    } 

    private float GetMaxSwingPacer(float accuracy)
    {
        // Accuracy 0 gives no swing in either direction, and the swing limits grow linearly to
        // their full constants at accuracy 100.
        return PACER_SWING_MAX * accuracy * 0.01f;
    }

    private float GetMinSwingPacer(float accuracy)
    {
        return PACER_SWING_MIN * accuracy * 0.01f;
    }

    private float GetMaxSwingSpinner(float accuracy)
    {
        return SPINNER_SWING_MAX * accuracy * 0.01f;
    }

    private float GetMinSwingSpinner(float accuracy)
    {
        return SPINNER_SWING_MIN * accuracy * 0.01f;
    }
}
