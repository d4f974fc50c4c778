[System.Serializable]
public class MatchData
{
    // PlayerValue is internal (Structure.cs), so these two are too.
    internal PlayerValue playerData;
    internal PlayerValue opponentData;
    public Minigame.BallData ballData;
    public Minigame.ShotData shotData = new Minigame.ShotData();
    public MiscData miscData;
}
