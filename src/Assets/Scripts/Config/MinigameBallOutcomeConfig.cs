/// <summary>
/// Describes one minigame delivery and renders it as a short scoreboard label, where a wicket
/// outranks runs and extras.
/// </summary>
public class MinigameBallOutcome
{
    public bool isValidDelivery = true;
    public bool isNoBall;
    public int runTaken;
    public bool isWicket;
    public WicketType wicketType;
    private string outputText = string.Empty;

    public override string ToString()
    {
        if (isWicket)
        {
            outputText = "Out";
        }
        else
        {
            outputText = runTaken.ToString();
            // An invalid delivery is either a no-ball, shown like "No + 1", or a wide, which shows
            // "Wide" whatever runTaken holds.
            if (!isValidDelivery)
            {
                if (isNoBall)
                {
                    outputText = "No + " + outputText;
                }
                else
                {
                    outputText = "Wide";
                }
            }
        }

        return outputText;
    }
}
