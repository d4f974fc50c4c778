/// <summary>
/// Declares behaviour-free contracts for the match after a batting minigame, the bowling
/// interaction that yields a Minigame.BallData, online session and turn state, and a store updated
/// ball by ball. Adding a member forces every implementer to change.
/// </summary>
public interface MatchSim
{
    void BattingMinigameCompleted(BallResult ballResult);
    void PlayingWithNextPlayer();
    int NextPlayerEnergyCostToPlay();
    bool willPlayNextBall(int ballScore);
}

public interface IBowlingInteraction
{
    void StartInteraction(PhaseOneController controller, Minigame.Bowler bowler);
    void NotifyInvokerToStartBowling();
    void FinalizeInteraction();
    bool isNoBall();
    Minigame.BallData GetInteractionResult();
}

public interface IGutibajiNetwork
{
    void DeviceAuthentication();

    /// <summary>
    /// isTournamentMatch arrives as text, not bool, so implementers compare strings.
    /// </summary>
    void CreateGameRoom(string gameArea, string isTournamentMatch);

    void SetIsPlayerFound(bool isPlayerFound);

    void SetOpponentId(string opponentId);

    string GetOpponentId();

    bool IsPlayerFound();

    bool IsMyTurn();

    bool IsFirstBall();

    void SetFirstBallFalse();
}
public interface IFirebaseManager
{
    void DeleteEntry(string gameplayerId);
    // Add new entry
    void AddNewEntry(string gameplayerId, string opponentId);
    // Listen to changed data
    void GetChangedValue();
    // Update data
    void UpdateDataBallByBall(int run, int ballPlayed, int wicket);
    void UpdateBallData(Minigame.BallData ballData);
    void UpdateShotData(Minigame.ShotData shotData);
    void UpdateBowlerType(Minigame.BowlerType bowlerType);
}
