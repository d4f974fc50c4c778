/*
 * Generates the AI bowler's next delivery: a random drop point, speed and swing chosen by bowler
 * type and scaled by stamina and accuracy. Once enough balls have been played, there is also a
 * chance of a critical ball. GetAiBowlingData and GetAiBallDataMiddleStamp both build on the same
 * per-type helpers. The second keeps the random speed and swing but pins the drop point.
 */
using UnityEngine;
using Minigame;

public class BowlingAI
{
    float maxLengthPacer;
    float maxLengthSpinner;
    float maxLine;

    private const float MAX_SPEED_PACER = 16;
    private const float MAX_SPEED_SPINNER = 13;

    private const float MIN_SPEED_PACER = 10;
    private const float MIN_SPEED_SPINNER = 7;

    private const float MAX_SWING_PACER = 0.50f;
    private const float MIN_SWING_PACER = -0.25f;

    private const float MAX_SWING_SPINNER = 2f;
    private const float MIN_SWING_SPINNER = -1f;

    private const int MIN_BALL_COUNT_TO_CRITICAL = 5;
    private const float CRITICAL_SPEED_BOOST_PERCENTILE = 0.6f;
    private const float CRITICAL_SPEED_BOOST = 0.4f;
    private const float CRITICAL_YORKER_PERCENTILE = 1f;

    public BowlingAI()
    {
        // Upper bounds for the random drop point: separate lengths for pacers and spinners, and
        // one line width for both.
        maxLengthPacer = 60f;
        maxLengthSpinner = 35f;
        maxLine = 8f;
    }

    public AIBowlingData GetAiBowlingData(Minigame.Bowler bowler, int totalBallsPlayed)
    {
        // Each ball has a 20% chance of being a critical, but only when more than 5 balls have
        // been played, that is from the sixth ball on.
        float criticalPercentile = 0.2f;
        AIBowlingData bowlingData = new AIBowlingData();

        if(bowler.bowlerType == Minigame.BowlerType.PACER)
        {
            bowlingData = GetDataForPacer(bowler);
        }
        else
        {
            bowlingData = GetDataForSpinner(bowler);
        }

        //bowling data for a critical  
        if(totalBallsPlayed > MIN_BALL_COUNT_TO_CRITICAL)
        {
            if (Random.Range(0f, 1f) < criticalPercentile)
            {
                bowlingData.isNoBall = false; 
                bowlingData.isCritical = true;

                //speed boost for critical ball only
                if(Random.Range(0f, 1f) < CRITICAL_SPEED_BOOST_PERCENTILE)
                {
                    // 60% of criticals get a 40% speed boost, so a speed of 12 becomes 16.8.
                    bowlingData.ballSpeed = bowlingData.ballSpeed + (bowlingData.ballSpeed * CRITICAL_SPEED_BOOST);
                }

                // Float Random.Range includes 1, so this check fails only on an exact 1. Criticals
                // therefore almost always drop at (0.6, 0).
                if(Random.Range(0f, 1f) < CRITICAL_YORKER_PERCENTILE)
                {
                    bowlingData.dropZone = new Vector2(0.6f, 0);
                } 
            }
        }

        return bowlingData;
    }

    AIBowlingData GetDataForSpinner(Minigame.Bowler bowler)
    {
        AIBowlingData bowlingData = new AIBowlingData();

        bowlingData.dropZone = new Vector2(Random.Range(0, maxLine), Random.Range(0, maxLengthSpinner));
        // Top speed rises from 7 at stamina 0 to 13 at stamina 100, the same as MAX_SPEED_SPINNER.
        // Swing is scaled by accuracy, so accuracy 0 gives no swing.
        float maxSpeed = MIN_SPEED_SPINNER + 6f * bowler.stamina * 0.01f;
        bowlingData.ballSpeed = Random.Range(MIN_SPEED_SPINNER, maxSpeed);
        bowlingData.ballSwing = Random.Range(MIN_SWING_SPINNER, MAX_SWING_SPINNER) * bowler.accuracy * 0.01f;
        bowlingData.isNoBall = false;

        return bowlingData;
    }

    AIBowlingData GetDataForPacer(Minigame.Bowler bowler)
    {
        AIBowlingData bowlingData = new AIBowlingData();

        bowlingData.dropZone = new Vector2(Random.Range(0, maxLine), Random.Range(0, maxLengthPacer));
        // Pacers use the same scheme: top speed 10 at stamina 0 and 16 at 100, with a swing range
        // of -0.25 to 0.5 before accuracy scaling.
        float maxSpeed = MIN_SPEED_PACER + 6f * bowler.stamina * 0.01f;
        bowlingData.ballSpeed = Random.Range(MIN_SPEED_PACER, maxSpeed);
        bowlingData.ballSwing = Random.Range(MIN_SWING_PACER, MAX_SWING_PACER) * bowler.accuracy * 0.01f;
        bowlingData.isNoBall = false;

        return bowlingData;
    }

    public AIBowlingData GetAiBallDataMiddleStamp(Minigame.Bowler bowler, int numOfBallsBatted) 
    {
        AIBowlingData bowlingData = new AIBowlingData();

        if (bowler.bowlerType == Minigame.BowlerType.PACER)
        {
            bowlingData = GetDataForPacer(bowler);
        }
        else
        {
            bowlingData = GetDataForSpinner(bowler);
        }

        // Only the drop point is overridden; speed and swing keep their random per-type values.
        bowlingData.dropZone = new Vector2(1f, 3f);

        return bowlingData;
    }

}
