/// <summary>
/// Green-zone percentiles of the bowling meter for its slow, medium and fast zones.
/// </summary>
public struct BowlingMeterGreenZone
{
    public float slowPercentile;
    public float mediumPercentile;
    public float fastPercentile;
}
