/*
 * Shares one match's state through the Firebase Realtime Database node matches/<key>. The creating
 * side pushes a new entry, which sets the key. The other side has to be given the key through Key
 * before it can read or write. GetChangedValue subscribes to the node, and each change re-reads
 * all five sections into retriveData. The Update methods write sub-nodes and do nothing while the
 * key is empty. ResetMatchData clears the cached data, and Reset also drops the key and the
 * subscription.
 */
using System.Collections.Generic;
using Firebase.Database;
using Minigame;
using UnityEngine;

public class FirebaseManager : MonoBehaviour
{
    private const string MATCHES = "matches";
    private const string PLAYER_DATA = "playerData";
    private const string OPPONENT_DATA = "opponentData";
    private const string BALL_DATA = "ballData";
    private const string SHOT_DATA = "shotData";
    private const string MISC_DATA = "miscData";
    private const int TOTAL_BALL = 6;

    /// <summary>
    /// Only the first instance to wake is stored and returned by Controller().
    /// </summary>
    private static FirebaseManager controller;
    private DatabaseReference matchReference;
    /// <summary>
    /// The handler fills the fields of this object in place. ResetMatchData and Reset replace it,
    /// so a caller holding the old object from RetriveData stops seeing updates.
    /// </summary>
    private MatchData retriveData = new MatchData();
    private string key;

    void Awake()
    {
        if (controller == null)
        {
            controller = this;
        }
    }

    public static FirebaseManager Controller()
    {
        return controller;
    }

    public string Key
    {
        get { return this.key; }
        set { this.key = value; }
    }

    public MatchData RetriveData
    {
        get { return this.retriveData; }
    }

    // The player who creates the entry writes playerData, the other opponentData.
    public void AddNewEntry(string gameplayerId, string opponentId)
    {
        // Push generates the child key on the client, so key is set at once, before the write
        // below completes. The write's task is not awaited.
        DatabaseReference entry = FirebaseDatabase.DefaultInstance.GetReference(MATCHES).Push();
        key = entry.Key;
        // The slash paths update playerData/playerId and opponentData/playerId without replacing
        // the rest of either node.
        entry.UpdateChildrenAsync(new Dictionary<string, object>
        {
            { PLAYER_DATA + "/playerId", gameplayerId },
            { OPPONENT_DATA + "/playerId", opponentId },
        });
    }

    /// <summary>
    /// Does nothing without a key. The handler is removed from the previous reference before a new
    /// one is attached, so repeated calls never leave two subscriptions.
    /// </summary>
    public void GetChangedValue()
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        if (matchReference != null)
        {
            matchReference.ValueChanged -= HandleValueChanged;
        }
        matchReference = FirebaseDatabase.DefaultInstance.GetReference(MATCHES).Child(key);
        matchReference.ValueChanged += HandleValueChanged;
    }

    /// <summary>
    /// The Firebase SDK raises ValueChanged once with the current data when subscribed, and then on
    /// every change. Each call overwrites all five sections.
    /// </summary>
    private void HandleValueChanged(object sender, ValueChangedEventArgs args)
    {
        DataSnapshot snapshot = args.Snapshot;
        retriveData.playerData = Read<PlayerValue>(snapshot.Child(PLAYER_DATA));
        retriveData.opponentData = Read<PlayerValue>(snapshot.Child(OPPONENT_DATA));
        retriveData.ballData = Read<BallData>(snapshot.Child(BALL_DATA));
        retriveData.shotData = Read<ShotData>(snapshot.Child(SHOT_DATA));
        retriveData.miscData = Read<MiscData>(snapshot.Child(MISC_DATA));
    }

    /// <summary>
    /// A missing section becomes a default T. For example, a missing opponentData reads as
    /// ballPlayed 0.
    /// </summary>
    private T Read<T>(DataSnapshot snapshot) where T : new()
    {
        return snapshot.Exists ? JsonUtility.FromJson<T>(snapshot.GetRawJsonValue()) : new T();
    }

    private DatabaseReference Entry(string child)
    {
        // Returns null while the key is null or empty. Every writer uses ?., so its write is then
        // skipped silently.
        return string.IsNullOrEmpty(key) ? null : FirebaseDatabase.DefaultInstance.GetReference(MATCHES).Child(key).Child(child);
    }

    public void UpdateDataBallByBall(int run, int ballPlayed, int wicket)
    {
        // The creating side writes playerData and the other side writes opponentData. Only these
        // three fields change, and playerId is kept.
        string side = GamesparksManager.SparkManager().IsCreateFirebaseDatabase() ? PLAYER_DATA : OPPONENT_DATA;
        Entry(side)?.UpdateChildrenAsync(new Dictionary<string, object>
        {
            { "playerScore", run },
            { "ballPlayed", ballPlayed },
            { "wicket", wicket },
        });
    }

    public void UpdateBallData(BallData ballData)
    {
        // SetRawJsonValueAsync replaces the whole ballData node with the serialized object. Ball
        // and shot data sit outside the player sections, so both sides write to the same node.
        Entry(BALL_DATA)?.SetRawJsonValueAsync(JsonUtility.ToJson(ballData));
    }

    public void UpdateShotData(ShotData shotData)
    {
        Entry(SHOT_DATA)?.SetRawJsonValueAsync(JsonUtility.ToJson(shotData));
    }

    // A wicket is sent as -1.
    public void UpdateLastBallRunData(int run)
    {
        // For example, run = -1 stores lastScoreData -1 with isLastBallWicket true, and run = 4
        // stores 4 with false.
        Entry(MISC_DATA)?.UpdateChildrenAsync(new Dictionary<string, object>
        {
            { "lastScoreData", run },
            { "isLastBallWicket", run < 0 },
        });
    }

    public void UpdateSuperStackDataTrue()
    {
        Entry(MISC_DATA)?.Child("isOpponentUseSuperStack").SetValueAsync(true);
    }

    public void UpdateSuperStackDataFalse()
    {
        Entry(MISC_DATA)?.Child("isOpponentUseSuperStack").SetValueAsync(false);
    }

    public void UpdateDataReceived()
    {
        Entry(MISC_DATA)?.Child("isDataReceived").SetValueAsync(true);
    }

    public void BallDataForPlayerUpdate(bool isUpdated)
    {
        Entry(MISC_DATA)?.Child("isBallDataForPlayerUpdated").SetValueAsync(isUpdated);
    }

    public void SeenFinished(bool isSeen)
    {
        Entry(MISC_DATA)?.Child("isSeenFinished").SetValueAsync(isSeen);
    }

    public bool IsGameFinished()
    {
        // True only when both sides have reached six balls in the last snapshot. For example, 6
        // and 5 gives false.
        return retriveData.playerData.ballPlayed >= TOTAL_BALL && retriveData.opponentData.ballPlayed >= TOTAL_BALL;
    }

    public bool IsOpponentUseSuperStack()
    {
        // Reads the last snapshot. Before any snapshot arrives, this is the default value false.
        return retriveData.miscData.isOpponentUseSuperStack;
    }

    public void ResetMatchData()
    {
        // Keeps the key and the subscription, so the next change refills the fresh object.
        retriveData = new MatchData();
    }

    public void Reset()
    {
        if (matchReference != null)
        {
            // The handler is detached before the reference is dropped, so no further changes reach
            // retriveData after Reset.
            matchReference.ValueChanged -= HandleValueChanged;
            matchReference = null;
        }
        key = null;
        retriveData = new MatchData();
    }
}
