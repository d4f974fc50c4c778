/// <summary>
/// Classifies a batting shot from its angle in degrees and the ball height by testing the angle
/// against ranges in a fixed order: cover 20–80, straight 80–100, on drive 100–160, glance 160–210,
/// sweep 210–270, reverse sweep 270–340 or −90 to −20, and cut 340 upward or −20 to 20, each lower
/// bound inclusive and upper exclusive. Every zone except cut switches to its bouncer type when the
/// height exceeds 1.15. Angles below −90 or NaN return LEAVE. For example, angle 90 with height 1.2
/// gives STRAIGHTDRIVEBOUNCER, and angle 10 gives CUT at any height.
/// </summary>
public class ShotTypeConverter
{
    public ShotTypes GetShotType(float shotAngle, float ballHeight)
    {
        ShotTypes shotType = ShotTypes.LEAVE;

        if (IsCoverZone(shotAngle))
        {
            shotType = IsBouncer(ballHeight) ? ShotTypes.COVERDRIVEBOUNCER : ShotTypes.COVERDRIVE;
        }
        else if (IsStraightZone(shotAngle))
        {
            shotType = IsBouncer(ballHeight) ? ShotTypes.STRAIGHTDRIVEBOUNCER : ShotTypes.STRAIGHTDRIVE;
        }
        else if (IsOnDriveZone(shotAngle))
        {
            shotType = IsBouncer(ballHeight) ? ShotTypes.ONDRIVEBOUNCER : ShotTypes.ONDRIVE;
        }
        else if (IsGlanceZone(shotAngle))
        {
            shotType = IsBouncer(ballHeight) ? ShotTypes.GLANCEBOUNCER : ShotTypes.GLANCE;
        }
        else if (IsSweepZone(shotAngle))
        {
            shotType = IsBouncer(ballHeight) ? ShotTypes.SWEEPBOUNCER : ShotTypes.SWEEP;
        }
        else if (IsReverseSweepZone(shotAngle))
        {
            shotType = IsBouncer(ballHeight) ? ShotTypes.REVERSEBOUNCER : ShotTypes.REVERSESWEEP;
        }
        else if (IsCutZone(shotAngle))
        {
            shotType = ShotTypes.CUT;
        }
        return shotType;
    }
    private bool IsBouncer(float ballHeight)
    {
        float bouncerHeight = 1.15f;
        return ballHeight > bouncerHeight;
    }

    private bool IsCoverZone(float angle)
    {
        return (angle >= 20f && angle < 80f);
    }

    private bool IsStraightZone(float angle)
    {
        return (angle >= 80f && angle < 100f);
    }
    private bool IsOnDriveZone(float angle)
    {
        return (angle >= 100f && angle < 160f);
    }
    private bool IsGlanceZone(float angle)
    {
        return (angle >= 160f && angle < 210f);
    }

    private bool IsSweepZone(float angle)
    {
        return (angle >= 210f && angle < 270f);
    }

    private bool IsReverseSweepZone(float angle)
    {
        return (angle >= 270f && angle < 340f) || (angle >= -90f && angle < -20f);
    }

    private bool IsCutZone(float angle)
    {
        return (angle >= 340f) || (angle >= -20f && angle < 20f);
    }
}
