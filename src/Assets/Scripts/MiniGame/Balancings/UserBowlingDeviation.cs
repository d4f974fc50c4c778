/*
 * Gives a random aim error for a human bowler. Each axis is drawn from ±4 shrunk by accuracy, so
 * accuracy 75 allows ±1 and accuracy 100 removes the error entirely.
 */
using UnityEngine;
using Minigame;

public class UserBowlingDeviation
{
    const float X_DEVIATION = 4f; // * 2
    const float Y_DEVIATION = 4f;

    public Vector2 GetDeviation(Minigame.Bowler bowler)
    {
        Vector2 deviation = Vector2.zero;

        float maxXDev = X_DEVIATION - (X_DEVIATION * bowler.accuracy * 0.01f);
        float maxYDev = Y_DEVIATION - (Y_DEVIATION * bowler.accuracy * 0.01f);

        deviation.x = Random.Range(-maxXDev, maxXDev);
        deviation.y = Random.Range(-maxYDev, maxYDev);

        return deviation;
    }
}
