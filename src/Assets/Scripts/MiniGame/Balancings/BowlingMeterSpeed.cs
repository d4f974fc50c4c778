/// <summary>
/// Bowling meter speeds for the slow, medium and fast zones.
/// </summary>
public struct BowlingMeterSpeed
{
    public float slowZoneSpeed;
    public float mediumZoneSpeed;
    public float fastZoneSpeed;
}
