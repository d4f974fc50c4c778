/*
 * Maps a team rating on a 0–100 scale to fielder settings. Running speed rises linearly from 3 to
 * 5. The ground-catch, jump-catch and dive miss rates fall linearly from 1 at rating 0 to 0.9 at
 * rating 100. GetFieldingConfig gathers all of these together with a fixed throw speed of 15.
 */
using UnityEngine;
using Minigame;

public class FieldingBalancing
{
    private const float MIN_FIELDER_RUNNING_SPEED = 3f;
    private const float MAX_FIELDER_RUNNING_SPEED = 5f;

    private const float MIN_GROUND_CATCH_MISS = 0.9f;
    private const float MAX_GROUND_CATCH_MISS = 1f;

    private const float MIN_JUMP_CATCH_MISS = 0.9f;
    private const float MAX_JUMP_CATCH_MISS = 1f;

    private const float MIN_DIVE_MISS = 0.9f;
    private const float MAX_DIVE_MISS = 1f;


    public float GetFielderRunningSpeed(float teamRating)
    {
        // Rating 60 gives 3 + 2 × 0.6 = 4.2.
        return MIN_FIELDER_RUNNING_SPEED + ((MAX_FIELDER_RUNNING_SPEED - MIN_FIELDER_RUNNING_SPEED) * teamRating * 0.01f);
    }

    public float GetGroundCatchMissRate(float teamRating)
    {
        // Rating 60 gives 1 - 0.1 × 0.6 = 0.94. Ratings are not clamped, so 120 would give 0.88.
        return 1 - ((1 - MIN_GROUND_CATCH_MISS) * teamRating * 0.01f);
    }

    public float GetJumpCatchMissRate(float teamRating)
    {
        return 1 - ((1 - MIN_JUMP_CATCH_MISS) * teamRating * 0.01f);
    }

    private float GetDiveMissRate(float teamRating)
    {
        return 1 - ((1 - MIN_DIVE_MISS) * teamRating * 0.01f);
    }

    public Minigame.FieldingConfig GetFieldingConfig(float teamRating)
    {
        Minigame.FieldingConfig fieldingConfig = new Minigame.FieldingConfig();

        fieldingConfig.runningSpeed = GetFielderRunningSpeed(teamRating);
        fieldingConfig.groundCatchMissRate = GetGroundCatchMissRate(teamRating);
        fieldingConfig.jumpCatchMissRate = GetJumpCatchMissRate(teamRating);
        fieldingConfig.diveMissRate = GetDiveMissRate(teamRating);

        fieldingConfig.throwSpeed = 15;

        return fieldingConfig;
    }
}
