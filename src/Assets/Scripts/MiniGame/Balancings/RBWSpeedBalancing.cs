/*
 * Sets one running speed for both batsmen from the mean of their power and contact. It runs from 4
 * at a mean of 0 to 5.8 at 100; a mean of 50 gives 4.9.
 */
using UnityEngine;
using Minigame;

public class RBWSpeedBalancing
{
    private const float MIN_RUNNING_SPEED = 4f;
    private const float MAX_RUNNING_SPEED = 5.8f;

    public float GetAverageRunningSpeed(Minigame.Batsman striker, Minigame.Batsman nonStriker)
    {
        float avgRating = (striker.power + striker.contact + nonStriker.power + nonStriker.contact) / 4;

        return MIN_RUNNING_SPEED + ((MAX_RUNNING_SPEED - MIN_RUNNING_SPEED) * avgRating * 0.01f);
    }
}
