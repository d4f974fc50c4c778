/// <summary>
/// Turns runs scored into a coin reward at 10 coins per run; 7 runs gives 70 coins.
/// </summary>
public class SinglePlayerReward
{
    private const int COIN_PER_RUN = 10;

    public RunReward GetRunReward(int run)
    {
        RunReward runReward = new RunReward();
        runReward.coinAmount = run * COIN_PER_RUN;
        return runReward;
    }
}
