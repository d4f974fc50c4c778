/// <summary>
/// Outcome of one ball: runs, balls played so far, and wicket, wide, legal-delivery and
/// non-striker-out flags.
/// </summary>
public struct BallResult
{
    public int run;
    public int totalPlayedBall;
    public bool isWicket;
    public bool isWide;
    public bool isLegalDelivery;
    public bool isNonstrikerOut;
}
