/// <summary>
/// Five batting timing thresholds, from too early through perfect to late.
/// </summary>
public struct BattingTimingLine
{
    public float timingTooEarlyLine;
    public float timingEarlyLine;
    public float timingGoodLine;
    public float timingPerfectLine;
    public float timingLateLine;
}
