/// <summary>
/// Timing grades for a shot; PhaseTwoSinglePlayer turns PERFECT, GOOD, EARLY and TOO_EARLY into
/// power bonuses and every other grade into zero.
/// </summary>
public enum BallTimingState
{
    NONE,
    EARLY_MISS,
    TOO_EARLY,
    EARLY,
    GOOD,
    PERFECT,
    MISS,
    BAD
}
