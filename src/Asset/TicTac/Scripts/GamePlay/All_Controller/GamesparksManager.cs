/*
 * Wraps the GameSparks client for the whole game. One MonoBehaviour instance registers itself as a
 * static singleton and sends requests for authentication, game rooms, turns, results, chat,
 * friends, leaderboards, leagues and tournaments. It also listens for server push messages, which
 * Start attaches. Responses and messages mostly write into private fields such as the opponent id,
 * challenge instance id and result or disconnect flags, which other code polls through getters, or
 * they hand parsed data to GameController's DataManager and FirebaseManager. Authentication sets
 * playerId, which IsMyTurn and several requests rely on, and Reset clears per-match state between
 * games.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using GoliTournament;

/// <summary>
/// Code shown here, such as Waiting and the private-chat branch, reaches the live instance through
/// SparkManager(), which returns the first instance whose Awake ran.
/// </summary>
public class GamesparksManager : MonoBehaviour,IGutibajiNetwork
{
    /// <summary>
    /// Set once by the first instance's Awake and never replaced. A later duplicate keeps its own
    /// fields, but SparkManager() and the private-chat handler still point at the first instance.
    /// </summary>
    private static GamesparksManager sparkManager;
    /// <summary>
    /// Filled from a component on the same GameObject in Awake. League responses are handed to it,
    /// so it is null if that component is missing.
    /// </summary>
    public GamesparkDataExtraction dataExtration;
	private string privateMessageSenderId;
	private bool isOpponentFound;
    /// <summary>
    /// True when this client should create the Firebase entry for the match. The 'gameRoom' script
    /// message or SetIsCreateDatabaseTrue sets it, and receiving a challenge from another player
    /// forces it false.
    /// </summary>
    private bool isCreateFireDatabase;
    private bool isGetResult;
    private bool isWonTheGame;
    private string opponentId = string.Empty;
    private string playerId = string.Empty;
    /// <summary>
    /// Id of the player whose turn it is, taken from challenge-started and turn-taken messages.
    /// IsMyTurn compares it with playerId.
    /// </summary>
    private string nextPlayerId = string.Empty;
    /// <summary>
    /// Instance id of the current challenge, written by the challenge-started and challenge-issued
    /// messages and by CreateGameRoom. Turn, result, accept, withdraw and running-game requests all
    /// send it, so it must be set before they run.
    /// </summary>
    private string challengeInstanceId = string.Empty;
    /// <summary>
    /// Copy of the room instance id, kept only when the room was created during a bot match, for
    /// BotMatchamaking to send.
    /// </summary>
    private string botInstanceID = string.Empty;
    private GamePlayerData opponentData;
    private GamePlayerData leaderBoardPlayer;
    private bool isFirstBall;
    private bool isChallengeDrawn;
    private bool isDeviceAuthinticated;
    private string playerFBName;
    private GamePlayerData gameplayerData;
    private GamesparkEvent gamesparkEvent;
	/// <summary>
	/// Set when this client received a challenge or successfully issued one. Only then does a
	/// challenge-started message launch the Waiting coroutine that moves into the gameplay scene.
	/// </summary>
	private bool isChallengeByOthers;
    private bool isOpponentPlayerDisconnected;
    public string UpdatedGameVersion { get { return updatedGameVersion; } }

    /// <summary>
    /// Setting this false while StartCountForDisconnect runs ends that loop at its next check and
    /// clears the disconnect flag.
    /// </summary>
    public bool IsOpponentOutOfFocus
    {
        get { return isOpponentOutOfFocus; }
        set { isOpponentOutOfFocus = value; }
    }
    public bool IsNumberRegisteredBefore { get { return isNumberRegisteredBefore; } }

	public bool IsGetArenaName{get{return isGetArenaName;}}
	public bool IsGameRun{get{return isGameRun;}}
	public string PrivateMessageSenderId {
		get {
			return privateMessageSenderId;
		}
		set {
			privateMessageSenderId = value;
		}
	}	

    public bool IsOpponentPlayerDisconnected
    {
        get { return isOpponentPlayerDisconnected; }
        set { isOpponentPlayerDisconnected = value; }
    }
    public string NextPlayerId
    {
        get { return nextPlayerId; }
        set { nextPlayerId = value; }
    }

    /// <summary>
    /// Clears per-match state, so the next match starts with no opponent, result, draw, disconnect
    /// or arena flag. It keeps playerId, the authentication flag, isFirstBall, botInstanceID and
    /// the out-of-focus flag. It also sends the remove-running-game request, so every call costs a
    /// network round trip.
    /// </summary>
    public void Reset()
    {
        isGetResult = false;
        isWonTheGame = false;
        isOpponentFound = false;
        isCreateFireDatabase = false;
        opponentId = string.Empty;
        // opponentData becomes an empty object rather than null, so GetOpponentData after a Reset
        // returns a fresh GamePlayerData.
        opponentData = new GamePlayerData();
        nextPlayerId = string.Empty;
        challengeInstanceId = string.Empty;
        isChallengeDrawn = false;
		isChallengeByOthers = false;
        isOpponentPlayerDisconnected = false;
        isGetArenaName = false;
        RemoveCurrentRunningGame();
    }

	private bool isGetArenaName;
	private bool isGameRun;
    private bool isNumberRegisteredBefore;
    private bool isOpponentOutOfFocus;
    private string updatedGameVersion;

    private void Awake()
    {
        if (sparkManager == null)
        {
            sparkManager = this;
        }
        // Runs for every instance, including one that did not become the singleton.
        dataExtration = GetComponent<GamesparkDataExtraction>();
    }

    void Start()
    {
        // Starts as the installed version. CheckGameVersion replaces it with the server value only
        // on success, so UpdatedGameVersion equals Application.version until then.
        updatedGameVersion = Application.version;
        // Assigning with = replaces any existing challenge-started listener, while the script,
        // high-score, drawn and issued listeners below are added with +=. A challenge start
        // records whose turn it is, the first-ball flag and the instance id before possibly
        // starting Waiting.
        ChallengeStartedMessage.Listener = ((message) =>
        {
            nextPlayerId = message.Challenge.NextPlayer;
            // GetBoolean gives a nullable value; if the message lacks isFirstBall, .Value throws
            // and the handler stops before challengeInstanceId is stored.
            isFirstBall = message.ScriptData.GetBoolean("isFirstBall").Value;
            challengeInstanceId = message.Challenge.ChallengeId;
            Debug.Log("CHallenge started");
            if (isChallengeByOthers)
            {
                StartCoroutine(Waiting());
            }
        });
        ChallengeTurnTakenMessage.Listener = ((message) =>
        {
            nextPlayerId = message.Challenge.NextPlayer;
        });
        // GetMessages receives every custom script message and dispatches on its ExtCode.
        ScriptMessage.Listener += GetMessages;
        NewHighScoreMessage.Listener += HighScoreUpdate;
        ChallengeDrawnMessage.Listener += ChallengeDraw;
        ChallengeIssuedMessage.Listener += ChallengeIssuedFromFBFriends;
        gamesparkEvent = new GamesparkEvent();
        // Requires GameController and its GamesparkEventManager to exist when Start runs. These
        // handlers receive the chat events that GetMessages raises.
        gamesparkEvent.globalMessageEventHandler += GameController.Controller().GamesparkEventManager.GlobalMessageCalled;
        gamesparkEvent.privateMessageEventHandler += GameController.Controller().GamesparkEventManager.PrivateMessageCalled;
    }

	/// <summary>
	/// Runs on both sides of a player-to-player challenge once it starts. The side flagged to
	/// create the Firebase entry adds it and sends the resulting key to the opponent through
	/// SendKey. Both sides then wait WAIT_THREE plus one end of frame, read Firebase changes and
	/// load the gameplay scene, so the pause always lies between sending the key and
	/// GetChangedValue.
	/// </summary>
	IEnumerator Waiting()
	{
        Debug.Log("CHallenge starte waitired");
        UniversalPopUp.Controller().ActivateLoading();
        // Marks the match as player versus player and not a bot match before the scene change at
        // the end.
        GameController.Controller().IsPVP = true;
		GameController.Controller().IsBotMatch = false;
		if(SparkManager().IsCreateFirebaseDatabase())
		{
			FirebaseManager.Controller().AddNewEntry(SparkManager().PlayerId(), SparkManager().GetOpponentId());
			// The key sent is whatever FirebaseManager holds after AddNewEntry, addressed to the
			// current opponent id.
			SparkManager().SendKey(FirebaseManager.Controller().Key);
			Debug.Log(FirebaseManager.Controller().Key);
		}
		yield return Waitings.WAIT_THREE;
        yield return Waitings.END_OF_FRAME;
		FirebaseManager.Controller().GetChangedValue();
	    Debug.Log("dskfhhsdf"+SparkManager().IsCreateFirebaseDatabase());
	    GameController.Controller().GoToGamePlayScene();
	}

	/// <summary>
	/// Handles a challenge sent to this player. It stores the instance id for AcceptChallenge,
	/// shows the challenge popup and records the challenger as opponent, which also marks the
	/// opponent found. It then marks this side as not creating the Firebase entry and as
	/// challenged, so the later challenge-started message runs Waiting.
	/// </summary>
	private void ChallengeIssuedFromFBFriends(ChallengeIssuedMessage obj)
	{
		challengeInstanceId = obj.Challenge.ChallengeId;
        UniversalPopUp.Controller().ActivateFbChallenge(obj.Challenge.Challenger.Id);
        SetOpponentId(obj.Challenge.Challenger.Id);
        isCreateFireDatabase = false;
		isChallengeByOthers = true;
	}

    /// <summary>
    /// A draw also counts as a result, so code polling IsGetResult sees it. isWonTheGame is left
    /// unchanged, so callers check IsChallengeDrawn first.
    /// </summary>
    private void ChallengeDraw(ChallengeDrawnMessage message)
    {
        isChallengeDrawn = true;
        isGetResult = true;
    }

    /// <summary>
    /// Looks up the player who set a new high score. GetPlayerDetails stores that player's data in
    /// opponentData, replacing whatever opponent data was there.
    /// </summary>
    private void HighScoreUpdate(NewHighScoreMessage message)
    {
        string playerId = message.LeaderboardData.UserId;
        GetPlayerDetails(playerId);
    }

    /// <summary>
    /// Asks the server for one player's details and, on success, parses them into opponentData.
    /// Errors are only logged, leaving opponentData as it was.
    /// </summary>
    public void GetPlayerDetails(string playerId)
    {
        new LogEventRequest_playerInfo().Set_detailsId(playerId).Send((response) => {
            if(response.HasErrors)
            {
                Debug.Log("Error Getting Details.");
            }
            else
            {
                Debug.Log("Get player Details.");
                Debug.Log(response.ScriptData.JSON);
                opponentData = new GamePlayerData();
                string data = response.ScriptData.JSON;
                // The two trims drop the last two and the first nine characters, leaving the inner
                // object that JsonUtility maps onto GamePlayerData. A 50-character response keeps
                // characters 9 through 47, a 39-character string. A response shorter than 11
                // characters makes Substring throw.
                data = data.Substring(0, data.Length - 2);
                data = data.Substring(9);
                Debug.Log(data);
                opponentData = JsonUtility.FromJson<GamePlayerData>(data);
                Debug.Log(opponentData.playerName);
            }
        });
    }

    /// <summary>
    /// Each ExtCode is matched by its own if with a distinct literal, so at most one branch runs
    /// per message. Most branches read fields with .Value, which throws when the field is absent
    /// and stops the handler.
    /// </summary>
    private void GetMessages(ScriptMessage message)
    {
        // Counterpart of SendKey. It stores the key from fKey on FirebaseManager, then starts
        // reading changes.
        if (message.ExtCode == "key")
        {
            Debug.Log("KEY KEY "+ message.Data.JSON);
            Debug.Log(message.Data.GetString("fKey"));
            FirebaseManager.Controller().Key = message.Data.GetString("fKey");
            FirebaseManager.Controller().GetChangedValue();
        }
        // A true value starts the 11-second countdown in StartCountForDisconnect, and a false
        // value lets any running countdown end early with the disconnect flag cleared. Every
        // message starts a new coroutine, so several can run at once, and the last to finish sets
        // the flag.
        if(message.ExtCode == "PlayerOutOfFocus")
        {
            Debug.Log(message.Data.GetBoolean("fKey"));
            isOpponentOutOfFocus = message.Data.GetBoolean("fKey").Value;
            Debug.LogError(isOpponentOutOfFocus);
            StartCoroutine(StartCountForDisconnect());
        }
        // isGetResult tells polling code that a result exists, and isWonTheGame carries whether
        // this player won.
        if (message.ExtCode == "winLose")
        {
            isGetResult = true;
            isWonTheGame = message.Data.GetBoolean("isWon").Value;

        }
        // Records the opponent, which also marks the opponent found, and whether this client
        // creates the Firebase entry, which Waiting later reads.
        if (message.ExtCode == "gameRoom")
        {
            Debug.Log(message.Data.GetString("playerId"));
            Debug.Log(message.Data.GetString("opponentId"));
            SetOpponentId(message.Data.GetString("opponentId"));
            isCreateFireDatabase = message.Data.GetBoolean("isCreateDatabase").Value;
            Debug.LogError(isCreateFireDatabase + " is create firebase databae");
        }
        // Parsed without trimming, so this payload must be the player object itself.
        // AddCurrentRunningGame later sends its _id.
        if (message.ExtCode == "opponentData")
        {
            opponentData = new GamePlayerData();
            string data = message.Data.JSON;
            Debug.Log(data + "data");
            opponentData = JsonUtility.FromJson<GamePlayerData>(data);
            Debug.Log(opponentData.playerName);
            Debug.Log("ita call tguy");
        }
        // chatID selects a preset message shown by ChaterAppController, the same call
        // BotEmojiRecive makes with a random index.
        if (message.ExtCode == "chatRoom")
        {
            int chatMessageNumber = message.Data.GetInt("chatID").Value;
                 ChaterAppController.chaterAppController.ShowMessage(chatMessageNumber);
        }
        // The whole payload is mapped onto GlobalChat and stored in the global chat log before the
        // event is raised, so handlers already find it in DataManager.
        if(message.ExtCode== "globalChatMessage")
        {
            GlobalChat globalChat= new GlobalChat();
            Debug.Log(message.Data.GetGSData("playerData"));
            Debug.Log(message.Data.JSON);
            globalChat = JsonUtility.FromJson<GlobalChat>(message.Data.JSON);
            GameController.Controller().DataManager.GlobalChatMessage.AddMessage(globalChat);
            Debug.Log(globalChat.message + " --- " + globalChat.playerData._id);
            gamesparkEvent.GlobalMessageCallEvent(globalChat);
        }
        // Records the sender on the singleton as the last private-message sender and stores the
        // text in the private chat log keyed by sender. It then raises the event with the same
        // sender and text.
        if (message.ExtCode == "privateChatMessage")
        {
            Debug.LogError(message.Data.JSON);
            string userId = message.Data.GetString("senderID");
            string chatMessage = message.Data.GetString("chatMessage");
            PrivateChatMessage privateChatMessage = new PrivateChatMessage();
            privateChatMessage.userID = userId;
			sparkManager.privateMessageSenderId = userId;
			Debug.Log("User Id gsm: " + sparkManager.privateMessageSenderId);
            privateChatMessage.message = chatMessage;
            GameController.Controller().DataManager.PrivateChat.AddNewMessage(userId, chatMessage);
            gamesparkEvent.PrivateMessageCallEvent(privateChatMessage);
        }
        // Sets the disconnect flag directly from the server, without the out-of-focus countdown.
        if (message.ExtCode == "PlayerDisconnectionMessage")
        {
            Debug.LogError(message.Data.JSON);
            isOpponentPlayerDisconnected = message.Data.GetBoolean("isPlayerDisconnected").Value;
            Debug.LogError("Fuck its here ::  " + isOpponentPlayerDisconnected);
        }

		// Stores the arena name from fKey as the selected location, which CompleteTurn sends as
		// its game area. It also sets the flag that IsGetArenaName exposes until Reset.
		if (message.ExtCode == "arenaName") {
			Debug.Log ("KEY KEY " + message.Data.JSON);
			Debug.Log (message.Data.GetString ("fKey"));
			GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation = message.Data.GetString ("fKey");
			isGetArenaName = true;

		}
		
	}

    /// <summary>
    /// Polls the out-of-focus flag once per real-time second. The loop runs while counter is 0
    /// through 10, so an opponent who stays out of focus is marked disconnected after 11 waits,
    /// about 11 seconds. If the flag turns false earlier, the loop exits at the next check and the
    /// flag is cleared. WaitForSecondsRealtime ignores Time.timeScale.
    /// </summary>
    IEnumerator StartCountForDisconnect()
    {
        int counter = 0;
        while(counter <= 10 && isOpponentOutOfFocus)
        {
            counter++;
            yield return new WaitForSecondsRealtime(1f);
        }
        if(isOpponentOutOfFocus == true)
        {
            isOpponentPlayerDisconnected = true;
        }
        else
        {
            isOpponentPlayerDisconnected = false;
        }
    }

    public void SendPlayerOutOfFocusMessage(string opponentID,string isOutOfFocus)
    {
        new LogEventRequest_playerOutOfFocus().Set_opponentID(opponentId).Set_playerStatus(isOutOfFocus).Send((response) => {
            if (response.HasErrors)
            {

            }
            else
            {

            }
        });
    }
    /// <summary>
    /// chatID is a preset-message index, the same number the 'chatRoom' branch reads and shows.
    /// </summary>
    public void SendChatMessage(int chatID, string sendPlayerID)
    {
        new LogEventRequest_sendChatMessage().Set_chatID(chatID).Set_userID(sendPlayerID).Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log(response.Errors.JSON);
            }
            else
            {
                Debug.Log("MEssage sending successful");
            }
        });
    }
    public GamePlayerData GetLeaderBoardPlayer()
    {
        return leaderBoardPlayer;
    }

    public GamePlayerData GetOpponentData()
    {
        return opponentData;
    }

    public bool IsCreateFirebaseDatabase()
    {
        return isCreateFireDatabase;
    }

    public string PlayerId()
    {
        return playerId;
    }

    /// <summary>
    /// Serialized with JsonUtility, so only fields JsonUtility can serialize reach the server.
    /// Errors are only logged.
    /// </summary>
    public void SaveGamePlayerData(GamePlayerData gamePlayer)
    {
        string json = JsonUtility.ToJson(gamePlayer);
        GSRequestData jsonData = new GSRequestData(json);
        new LogEventRequest_gamePlayerSave().Set_gamePlayerData(jsonData).Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log(response.Errors.JSON);
            }
        });
    }

    public void DeleteIdFromServer()
    {
        Debug.Log(challengeInstanceId);
        new LogEventRequest_deleteId().Send((response) => {
            if (response.HasErrors)
            {

            }
        });
    }
    /// <summary>
    /// Sends the key with the current opponent id, so SetOpponentId must have run first; after
    /// Reset the id sent is an empty string.
    /// </summary>
    public void SendKey(string key)
    {
        Debug.Log("opppeee" + GetOpponentId());
        new LogEventRequest_firebaseKey().Set_keyVal(key).Set_opponentId(GetOpponentId()).Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log("Got error");
            }
            else
            {
                Debug.Log("send successfully");
            }
        });
    }

 /// <summary>
 /// Sends the tournament arena name, addressed by the current opponent id.
 /// </summary>
 public void SendArenaNameForTournamentMatch(string arenaName)
    {
        new LogEventRequest_arenaName().Set_arenaName(arenaName).Set_opponentID(GetOpponentId()).Send((response) =>
        {
            if (response.HasErrors)
            {
                Debug.LogError("Error getting arenaName"+response.Errors.JSON);
            }
            else
            {
                Debug.LogError("Arena Name Send succesfull");
            }
        });

    }
    /// <summary>
    /// An error response resends the same request at once, and this repeats until one succeeds.
    /// </summary>
    public void DeleteIncompleteChallenge()
    {
        new LogEventRequest_deleteChallenge().Send((response) => { 
            if(response.HasErrors)
            {
                Debug.Log("Error on Delte Challenge : " + response.Errors.JSON);
                DeleteIncompleteChallenge();
            }
        });
    }
    
    /// <summary>
    /// Asks the server for a game room in the given area; isTournamentMatch travels as a string. On
    /// success the returned InstanceID becomes challengeInstanceId. If GameController marks a bot
    /// match when the response arrives, the id is also kept in botInstanceID.
    /// </summary>
    public void CreateGameRoom(string gameArea,string isTournamentMatch)
    {
        new LogEventRequest_gameRoom().Set_gameArea(gameArea).Set_isTournamentMatch(isTournamentMatch).Send((response) => {
            if(!response.HasErrors)
            {
                Debug.Log("Game Room Created succesfully");
                Debug.Log(response.BaseData.JSON);
                if (GameController.Controller().IsBotMatch)
                {
                    Debug.Log(response.ScriptData.GetString("InstanceID"));
                    botInstanceID = response.ScriptData.GetString("InstanceID");
                }
                challengeInstanceId = response.ScriptData.GetString("InstanceID");
            }
            else
            {
                Debug.Log("Error");
                Debug.Log(response.Errors.JSON);
            }
        });
    }

    /// <summary>
    /// Uses challengeInstanceId, which is empty after Reset until a room or challenge sets it.
    /// </summary>
    public void WithdrawChallenge()
    {
        new WithdrawChallengeRequest().SetChallengeInstanceId(challengeInstanceId).Send((response) => {
            if (response.HasErrors)
            {

            }
        });
    }
    public static GamesparksManager SparkManager()
    {
        return sparkManager;
    }

    /// <summary>
    /// On success, stores the GameSparks user id as playerId and marks authentication. On failure,
    /// retries after WAIT_THREE and repeats until it succeeds. Retries are coroutines on this
    /// component, so deactivating its GameObject or destroying it stops them.
    /// </summary>
    public void DeviceAuthentication()
    {
        new DeviceAuthenticationRequest().Send((response) => {
            if (!response.HasErrors)
            {
                Debug.Log("Authenticated ..");
                playerId = response.UserId;
                Debug.Log("playerId: " + playerId);
                isDeviceAuthinticated = true;
            }
            else
            {
                Debug.Log("Failed");
                StartCoroutine(RetryDeviceAuthentication());
            }
        });
    }

    private IEnumerator RetryDeviceAuthentication()
    {
        yield return Waitings.WAIT_THREE;
        DeviceAuthentication();
    }

    /// <summary>
    /// Logs a turn on the current challenge, sending the selected location as game area and always
    /// flagging a tournament match. This callback only logs; the turn-taken listener in Start is
    /// what updates nextPlayerId.
    /// </summary>
    public void CompleteTurn()
    {
        new LogChallengeEventRequest_gameRoom().SetChallengeInstanceId(challengeInstanceId).Set_gameArea(GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation).Set_isTournamentMatch("true").Send((response) =>
        {
            if (response.HasErrors)
            {
                Debug.Log("turn complet errore");
                Debug.Log(response.Errors.JSON);
            }
            else
            {
                Debug.Log("Turn complete");
            }
        });
    }
    
    /// <summary>
    /// Sends the serialized result with challengeInstanceId, so it has to run before Reset clears
    /// that id.
    /// </summary>
    public void SendGameResult(MatchData matchData)
    {
        string json = JsonUtility.ToJson(matchData);
        GSRequestData jsonData = new GSRequestData(json);
        Debug.LogError(json);
        new LogEventRequest_winLose().Set_winLose(jsonData).Set_instanceId(challengeInstanceId).Send((response) => {
        if (response.HasErrors)
            {
                Debug.Log("Got Error");
                Debug.Log(response.Errors.JSON);
            }
            else
            {
                Debug.Log("Send Match data successfully");
            }
        });
    }

    public void SetIsPlayerFound(bool isPlayerFound)
    {
        isOpponentFound = isPlayerFound;
    }

    /// <summary>
    /// Setting an opponent also marks the opponent found. Besides Reset, only SetIsPlayerFound
    /// clears that flag.
    /// </summary>
    public void SetOpponentId(string opponentId)
    {
        this.opponentId = opponentId;
        isOpponentFound = true;
    }
    public string GetOpponentId()
    {
        return opponentId;
    }
    public void SetIsCreateDatabaseTrue()
    {
        isCreateFireDatabase = true;
    }
    public bool IsPlayerFound()
    {
        return isOpponentFound;
    }

    public bool IsGetResult()
    {
        return isGetResult;
    }

    public bool IsWonTheGame()
    {
        return isWonTheGame;
    }

    /// <summary>
    /// Compares ids exactly. Before authentication, or after a Reset before any challenge message
    /// arrives, both ids are empty strings, so it returns true.
    /// </summary>
    public bool IsMyTurn()
    {
        if (playerId == nextPlayerId)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// isFirstBall comes from the challenge-started message and is cleared only by
    /// SetFirstBallFalse; Reset keeps it.
    /// </summary>
    public bool IsFirstBall()
    {
        return isFirstBall;
    }

    public void SetFirstBallFalse()
    {
        isFirstBall = false;
    }

    public bool IsChallengeDrawn()
    {
        return isChallengeDrawn;
    }

    public void ChallengeDrawReset()
    {
        isChallengeDrawn = false;
    }
    public bool IsDeviceAuthinticated()
    {
        return isDeviceAuthinticated;
    }

    /// <summary>
    /// Reads FriendDetails.list from the response, maps each entry's JSON onto GamePlayerData and
    /// hands the whole list to FbGameData. A missing FriendDetails object throws before any list is
    /// stored.
    /// </summary>
    public void GetInstalledFriends()
    {
        new ListGameFriendsRequest().Send((resp) => {
            if (resp.HasErrors)
            {
                Debug.Log(resp.Errors.JSON);
            }
            else
            {
                List<GamePlayerData> fbPlayedGollyFriendList = new List<GamePlayerData>();
                List<GSData> fbPlayedGollyListGsData = resp.ScriptData.GetGSData("FriendDetails").GetGSDataList("list");
                foreach (GSData gData in fbPlayedGollyListGsData)
                {
                    GamePlayerData fbPlayedGollyFriendData = new GamePlayerData();
                    fbPlayedGollyFriendData = JsonUtility.FromJson<GamePlayerData>(gData.JSON);
                    fbPlayedGollyFriendList.Add(fbPlayedGollyFriendData);
                }
                GameController.Controller().DataManager.FbGameData.SetPlayedFriendsData(fbPlayedGollyFriendList);
            }
        });
    }

    public void GetAllFbFriends()
    {
        new ListInviteFriendsRequest().Send((resp) => {
            if (!resp.HasErrors)
            {
                foreach (ListInviteFriendsResponse._InvitableFriend friend in resp.Friends)
                {
                }
            }
        });
    }

    /// <summary>
    /// The challenge ends at the coming local midnight, since DateTime.Today is the start of today
    /// plus one day. One issued at 23:00 lasts an hour; one issued at 01:00 lasts 23 hours.
    /// isChallengeByOthers is set only on success, so this side also runs Waiting once the
    /// challenge starts.
    /// </summary>
    public void ChallengeUser(List<string> userIds)
    {
        new CreateChallengeRequest().SetChallengeShortCode("gameRoom").SetUsersToChallenge(userIds).SetEndTime(DateTime.Today.AddDays(1)).SetChallengeMessage("I've challenged you to Play with me!").Send((response) => {
            if (response.HasErrors)
            {
            }
            else
            {
				isChallengeByOthers = true;
            }
        });
    }

    public void GetChallengeInvites()
    {
        new ListChallengeRequest().SetShortCode("ticTacToe").SetState("RECEIVED").SetEntryCount(50).Send((response) => {
            foreach (ListChallengeResponse._Challenge challenge in response.ChallengeInstances)
            {

            }
        });
    }

    /// <summary>
    /// Accepts the challenge whose id ChallengeIssuedFromFBFriends stored. Called before any
    /// invitation arrives, it sends an empty id.
    /// </summary>
    public void AcceptChallenge()
    {
        new AcceptChallengeRequest().SetChallengeInstanceId(challengeInstanceId).SetMessage("You're goin down!").Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log(response.Errors.JSON);
            }
            else
            {
                Debug.Log("Challenge accepted");
            }
        });
    }

    /// <summary>
    /// On success, replaces playerId with the user id from this login and records the display name.
    /// Errors are ignored, so the earlier id and name stay.
    /// </summary>
    public void ConnectFBwithGS(string accesToken)
    {
        new FacebookConnectRequest().SetAccessToken(accesToken).SetDoNotLinkToCurrentPlayer(false).SetSwitchIfPossible(true).Send((fbauth_response) => {
            if (!fbauth_response.HasErrors)
            {
                playerFBName = fbauth_response.DisplayName;
                playerId = fbauth_response.UserId;
                isDeviceAuthinticated = true;
            }
        });
    }

    public string GetPlayerName()
    {
        return playerFBName;
    }


    /// <summary>
    /// Reads at most five entries, taking each entry's FB external id as playerID and its SCORE
    /// value cast to int.
    /// </summary>
    public void AreaBasedLeaderBoardDataRequest(string areaCode)
    {
        Debug.Log(areaCode);
        new LeaderboardDataRequest().SetLeaderboardShortCode(areaCode).SetEntryCount(5).Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log(response.Errors.JSON);
            }
            else
            {
                Debug.Log("got leaderboard data");
                List<LeaderboardItem> leaderboardItem = new List<LeaderboardItem>();
                foreach(LeaderboardDataResponse._LeaderboardData data in response.Data)
                {
                    LeaderboardItem item = new LeaderboardItem();
                    item.userName = data.UserName;
                    item.playerID = data.ExternalIds.GetString("FB");
                    item.score = (int)data.GetNumberValue("SCORE").Value;
                    leaderboardItem.Add(item);
                    Debug.Log(item.userName);
                    Debug.Log(item.score);
                }
            }
        });
    }
    /// <summary>
    /// Posts the trophy count through a tournament leaderboard event. The next method does the same
    /// through a second event.
    /// </summary>
    public void SendTournamentLeaderboardData(int trophyNumber)
    {
       new LogEventRequest_TournamentLeaderboard().Set_TROPHY_NUMBER(trophyNumber).Send((response) => {
           if (response.HasErrors)
           {
               Debug.LogError("Error Sending Data.");
           }
           else
           {
               Debug.Log("Sending Success");
           }
       });
    }
    public void SendTournamentLeaderboard2Data(int trophyNumber)
    {
        new LogEventRequest_TL_2().Set_TROPHY_NUMBER(trophyNumber).Send((response) => {
            if (response.HasErrors)
            {
                Debug.LogError("Error Sending Data.");
            }
            else
            {
                Debug.Log("Sending Success");
            }
        });
    }
    /// <summary>
    /// Maps each entry's TROPHY_NUMBER and rank to int and replaces the top-ranked list in
    /// DataManager. An entry missing either value makes .Value throw, and then nothing is stored.
    /// </summary>
    public void TournamentLeaderboardDataRequest(string shortCode,int entryCount)
    {
        new LeaderboardDataRequest().SetLeaderboardShortCode(shortCode).SetEntryCount(entryCount).Send((response) => {
            if (response.HasErrors)
            {
                Debug.LogError("Error Sending Data." + response.Errors.JSON);
            }
            else
            {
                List<LeaderboardItem> leaderboardItem = new List<LeaderboardItem>();
                foreach (LeaderboardDataResponse._LeaderboardData data in response.Data)
                {
                    LeaderboardItem item = new LeaderboardItem();
                    item.userName = data.UserName;
                    item.playerID = data.UserId;
                    item.score = (int)data.GetNumberValue("TROPHY_NUMBER").Value;
                    item.rank =(int)data.Rank.Value;
                    leaderboardItem.Add(item);
                    Debug.LogError(item.score);
                    Debug.LogError(item.userName);
                }
                GameController.Controller().DataManager.LeaderBoard.SetTopRankedLeaderboard(leaderboardItem);
            }
        });
    }

    /// <summary>
    /// Same mapping as the top-ranked request, but for entries around this player, stored in a
    /// separate list.
    /// </summary>
    public void GetAroundMeTournamentLeaderboard(string shortCode,int entryCount)
    {
        new AroundMeLeaderboardRequest().SetLeaderboardShortCode(shortCode).SetEntryCount(entryCount).Send((response) => {
            if (response.HasErrors)
            {
                Debug.LogError("Error Sending Data."+ response.Errors.JSON);
            }
            else
            {
                List<LeaderboardItem> aroundPlayerList = new List<LeaderboardItem>();
                foreach (AroundMeLeaderboardResponse._LeaderboardData data in response.Data)
                {
                    LeaderboardItem item = new LeaderboardItem();
                    item.userName = data.UserName;
                    item.playerID = data.UserId;
                    item.score = (int)data.GetNumberValue("TROPHY_NUMBER").Value;
                    item.rank = (int)data.Rank.Value;
                    aroundPlayerList.Add(item);
                }
                Debug.LogError(aroundPlayerList.Count + " THIS IS BALER AROUND ME PLYER");
                GameController.Controller().DataManager.LeaderBoard.SetAroundPlayerList(aroundPlayerList);
            }
        });
    }

    /// <summary>
    /// Parsed the same way as GetInstalledFriends and stored as the Goli friends list.
    /// </summary>
    public void GetGoliFriendList()
    {
        new LogEventRequest_showGollyFriends().Send((response) =>
        {
            if (response.HasErrors)
            {
                Debug.Log("Error gettting friend list " + response.Errors.JSON);
            }
            else
            {
                List<GamePlayerData> fbGollyFriendList = new List<GamePlayerData>();
                List<GSData> fbGollyListGsData = response.ScriptData.GetGSData("FriendDetails").GetGSDataList("list");
                foreach (GSData gData in fbGollyListGsData)
                {
                    GamePlayerData fbGollyFriendData = new GamePlayerData();
                    fbGollyFriendData = JsonUtility.FromJson<GamePlayerData>(gData.JSON);
                    fbGollyFriendList.Add(fbGollyFriendData);
                }
                GameController.Controller().DataManager.FbGameData.SetGoliFriendsData(fbGollyFriendList);
            }
        });
    }
    /// <summary>
    /// Same parsing, stored as the last-played list.
    /// </summary>
    public void GetLastPlayedUserList()
    {
        new LogEventRequest_getLastPlayedUserLIst().Send((response) =>
        {
            if (response.HasErrors)
            {
                Debug.Log("Error gettting friend list " + response.Errors.JSON);
            }
            else
            {
                List<GamePlayerData> fbGollyFriendList = new List<GamePlayerData>();
                List<GSData> fbGollyListGsData = response.ScriptData.GetGSData("FriendDetails").GetGSDataList("list");
                foreach (GSData gData in fbGollyListGsData)
                {
                    GamePlayerData fbGollyFriendData = new GamePlayerData();
                    fbGollyFriendData = JsonUtility.FromJson<GamePlayerData>(gData.JSON);
                    fbGollyFriendList.Add(fbGollyFriendData);
                }
                GameController.Controller().DataManager.FbGameData.SetLastPlayedUserList(fbGollyFriendList);
            }
        });
    }

    /// <summary>
    /// Reads fields one by one instead of parsing the whole entry. avatarIndex uses .Value, so an
    /// entry without it throws and no list is stored.
    /// </summary>
    public void GetRequestedFriendList()
    {
        new LogEventRequest_getFriendRequest().Send((response) =>
        {
            if(response.HasErrors)
            {
                Debug.Log("Error gettting friend list " + response.Errors.JSON);
            }
            else
            {
                List<GamePlayerData> fbGollyFriendList = new List<GamePlayerData>();
                List<GSData> fbGollyListGsData = response.ScriptData.GetGSData("FriendDetails").GetGSDataList("list");
                foreach (GSData gData in fbGollyListGsData)
                {
                    Debug.Log(gData.GetString("_id"));
                    GamePlayerData fbGollyFriendData = new GamePlayerData();
                    fbGollyFriendData._id = gData.GetString("_id");
                    fbGollyFriendData.playerName= gData.GetString("playerName");
                    Debug.LogError(fbGollyFriendData.playerName);
                    fbGollyFriendData.avatarIndex = gData.GetInt("avatarIndex").Value;
                    fbGollyFriendData.FB = gData.GetString("FB");
                    fbGollyFriendList.Add(fbGollyFriendData);
                }
                GameController.Controller().DataManager.FbGameData.SetRequestedPlayerList(fbGollyFriendList);
            }
        });
    }

    public void FriendRequestAccept(string gsparksID)
    {
        new LogEventRequest_friendRequestAccept().Set_friendID(gsparksID).Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log("Error Accepting " + response.Errors.JSON);
            }
            else
            {
                Debug.Log("Friend Request Accepted");
            }
        });
    }
    public void FriendRequestDecline(string gsparksID)
    {
        new LogEventRequest_friendRequestDecline().Set_friendID(gsparksID).Send((response) => {
            if (response.HasErrors)
            {
                Debug.Log("Error Accepting " + response.Errors.JSON);
            }
            else
            {
                Debug.Log("Friend Request Declined");
            }
        });

    }

    public void SendPrivateMessage(string message, string userID)
    {
        new LogEventRequest_privateChatting().Set_chatMessage(message).Set_userID(userID).Send((response) =>
        {
            if(response.HasErrors)
            {
                Debug.Log("Error sending messsage --" + response.Errors.JSON);
            }
            else
            {
                Debug.Log("Message Sending Successful");
            }
        });
    }

    public void SendGlobalChattingMessage(string message)
    {
        new LogEventRequest_globalChatting().Set_chatMessage(message).Send((response)=>
        {
            if(response.HasErrors)
            {
                Debug.Log("Error Sending message");
            }
            else
            {
                Debug.Log("Messsage sending successful");
            }
        });
    }

    /// <summary>
    /// Sends the enum's numeric value, so reordering PlayerLobbyState members changes what the
    /// server receives.
    /// </summary>
    public void SendPlayerLobbyStatus(PlayerLobbyState playerLobbyState)
    {
        new LogEventRequest_playerLobbyStatus().Set_lobbyStatus((int)playerLobbyState).Send((response) =>
        {
            if (response.HasErrors)
            {
                
            }
        });
    }

    /// <summary>
    /// Same request and trimming as GetPlayerDetails, but for this player's own id, storing into
    /// gameplayerData. It needs authentication first so that playerId is set, and an error leaves
    /// gameplayerData unchanged.
    /// </summary>
    public void GetGamePlayerDetails()
    {
        new LogEventRequest_playerInfo().Set_detailsId(playerId).Send((response) => {
            if(response.HasErrors)
            {

            }
            else
            {
                Debug.Log(response.ScriptData.JSON);
                gameplayerData = new GamePlayerData();
                string data = response.ScriptData.JSON;
                data = data.Substring(0, data.Length - 2);
                data = data.Substring(9);
                gameplayerData = JsonUtility.FromJson<GamePlayerData>(data);
                Debug.LogError(gameplayerData.unlockedStageList.Count + " THIS IS UNCLOSDFHOSDFOHDF");
            }
        });
    }

    public GamePlayerData GetGamePlayerData
    {
        get { return gameplayerData; }
        set { gameplayerData = value; }
    }


    /// <summary>
    /// Sends the id that CreateGameRoom keeps for bot matches; it is empty until such a room
    /// exists.
    /// </summary>
    public void BotMatchamaking()
    {
        new LogEventRequest_botMatchmaking().Set_challengeInstanceID(botInstanceID).Send((response) => {
            if (response.HasErrors)
            {

            }
        });
    }

    /// <summary>
    /// Reads _id from opponentData, so it belongs after the opponent's data has arrived; after
    /// Reset, opponentData is a fresh object.
    /// </summary>
    public void AddCurrentRunningGame()
    {
        new LogEventRequest_addCurrentRunningGame().Set_instanceID(challengeInstanceId).Set_opponentID(GetOpponentData()._id).Send((response) => {
            if(response.HasErrors)
            {

            }
        });
    }

    /// <summary>
    /// Reset calls this, so every reset sends this request.
    /// </summary>
    public void RemoveCurrentRunningGame()
    {
        new LogEventRequest_removeCurrentRunningGame().Send((response) => {
            if (response.HasErrors)
            {

            }
        });
    }

	public void SendFriendRequest(string friendID)
	{
		new LogEventRequest_sendFriendRequest ().Set_friendID (friendID).Send ((response) => {
			if (response.HasErrors) {

			} else {
                
			}
		});
	}

	/// <summary>
	/// isGameRun keeps its last value, false at start, until a successful response sets it.
	/// </summary>
	public void CheckIfGameWillRun()
	{
		new LogEventRequest_getSystemTime().Send((response)=>{
			if(response.HasErrors){

			}
			else
			{
				isGameRun =	response.ScriptData.GetBoolean("IsGameRun").Value;
			}
		});
	}
	/// <summary>
	/// League responses are parsed by GamesparkDataExtraction, not here.
	/// </summary>
	public void GenerateLeaguePlayers()
	{
		new LogEventRequest_generateLeaguePlayers().Send((response)=>{
			if(response.HasErrors){
				
			}
			else
			{
				dataExtration.LeaguePlayerExtraction(response.ScriptData);
			}
		});
	}
	public void GetLeaguePlayersData()
	{
		new LogEventRequest_getLeaguePlayerData().Send((response)=>{
			if(response.HasErrors){
				
			}
			else
			{
				dataExtration.LeagueAllPlayerDataExtraction(response.ScriptData);
			}
		});
	}
	public void SaveLeagueData(LeagueData LeagueData)
	{
		string json= JsonUtility.ToJson(LeagueData);
		GSRequestData jsonData = new GSRequestData(json);
		new LogEventRequest_saveLeagueData().Set_leagueData(jsonData).Send((response)=>{
			if(response.HasErrors){
			}
		});
	}
	/// <summary>
	/// Parses the active tournament and replaces DataManager.Tournament with it.
	/// </summary>
	public void GetActiveTournament()
	{
		new LogEventRequest_getTournament().Send ((response) => {
			if (response.HasErrors) {

			} else {
				Debug.LogError(response.ScriptData.JSON);
				string data = response.ScriptData.JSON;
				// The trims drop the last character and the first eighteen, leaving the tournament
				// object. A 100-character response keeps characters 18 through 98, 81 characters.
				data = data.Substring(0, data.Length - 1);
				data = data.Substring(18);
				Debug.Log(data);
				GoliTournament.Tournament tournament= new GoliTournament.Tournament();
				tournament =JsonUtility.FromJson<GoliTournament.Tournament>(data);
				GameController.Controller().DataManager.Tournament = tournament;
			}
		});
	}

	/// <summary>
	/// Queries this player's entry on the leaderboard named by the entered tournament id. The rank
	/// is read from BaseData under that same id and stored as PlayerPercentagePosition.
	/// TotalPlayers is read first and must be present, since its .Value throws when missing.
	/// </summary>
	public void GetPlayerLeaderboardPosition()
	{
		List<string> leaderboardList = new List<string>();
		string ID = GameController.Controller().DataManager.GamePlayer.EnteredTournamentID;
		leaderboardList.Add(ID);
		new GetLeaderboardEntriesRequest().SetPlayer(playerId).SetLeaderboards(leaderboardList).Send((response) => {
			if(response.HasErrors){
				Debug.LogError("Error "+response.Errors.JSON);
			}
			else
			{
				Debug.LogError("Data Succesfully Retrived");
				Debug.LogError(response.ScriptData.JSON);
				int totalPlayer=(int)response.ScriptData.GetInt("TotalPlayers").Value;
				int playerPosition=(int)response.BaseData.GetGSData(ID).GetInt("rank").Value;
				GameController.Controller().DataManager.PlayerPercentagePosition = playerPosition;
			}
		});
	}

    /// <summary>
    /// The flag changes only when the response arrives; until then IsNumberRegisteredBefore returns
    /// the previous value.
    /// </summary>
    public void CheckPhoneNumber(string phoneNumber)
    {
        new LogEventRequest_checkPhoneNumber().Set_phoneNumber(phoneNumber).Send((response) => {
            if (response.HasErrors)
            {

            }
            else
            {
                isNumberRegisteredBefore = response.ScriptData.GetBoolean("isRegistered").Value;
            }
        });
    }

    /// <summary>
    /// Registers with fixed names and a random password. Guid format N gives 32 hex digits without
    /// hyphens, and this code keeps no copy of the password.
    /// </summary>
    public void RegistrationRequest()
    {
        new RegistrationRequest().SetDisplayName("XXX").SetPassword(Guid.NewGuid().ToString("N")).SetUserName("XXXXBOT").Send((response) => {
            if (response.HasErrors)
            {

            }
        });
    }
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so chanceTogetEmoji is 0 to 99, and values
    /// below 30 give a 30 percent chance. The emoji index is 0 to 14. This only runs when
    /// GameController marks the match as both bot and PVP.
    /// </summary>
    public void BotEmojiRecive()
    {
        if(GameController.Controller().IsBotMatch && GameController.Controller().IsPVP)
        {
            int chanceTogetEmoji = UnityEngine.Random.Range(0, 100);
            if (chanceTogetEmoji < 30)
            {
                int emojiNumber = UnityEngine.Random.Range(0, 15);
                ChaterAppController.chaterAppController.ShowMessage(emojiNumber);
            }
        }
    }
    public void UserDataUpdate(DataReport dataReport)
    {
        string json = JsonUtility.ToJson(dataReport);
        GSRequestData jsonData = new GSRequestData(json);
        new LogEventRequest_userReportingPanel().Set_userData(jsonData).Send((response) => {
            if (response.HasErrors)
            {

            }
        });
    }
    /// <summary>
    /// Same two-and-nine trimming as the player details responses before mapping onto
    /// GameServerMiscData.
    /// </summary>
    public void GetGameServerMiscData()
    {
       new LogEventRequest_gameServerMiscData().Send((response)=>
        {
            if(response.HasErrors)
            {
            }
            else
            {
                GameServerMiscData miscData = new GameServerMiscData();
                string data = response.ScriptData.JSON;
                data = data.Substring(0, data.Length - 2);
                data = data.Substring(9);
                miscData = JsonUtility.FromJson<GameServerMiscData>(data);
                GameController.Controller().DataManager.GameServerMiscData = miscData;
            }
        });
    }

    public void CheckGameVersion()
    {
        new LogEventRequest_versionChecking().Send((response)=>{
            if(response.HasErrors)
            {

            }
            else
            {
                updatedGameVersion = response.ScriptData.GetString("version");
            }
        });
    }

    /// <summary>
    /// Same one-and-eighteen trimming as GetActiveTournament. endDate is parsed with DateTime.Parse
    /// before the tournament is stored, so a value it cannot parse throws FormatException and
    /// DataManager keeps its previous tournament.
    /// </summary>
    public void GetTournamentByID(string ID)
    {
        new LogEventRequest_getTournamentByID().Set_tournamentID(ID).Send((response)=>{
            if(response.HasErrors)
            {

            }
            else
            {
                Debug.LogError(response.ScriptData.JSON);
                string data = response.ScriptData.JSON;
                data = data.Substring(0, data.Length - 1);
                data = data.Substring(18);
                GoliTournament.Tournament tournament = new GoliTournament.Tournament();
                tournament = JsonUtility.FromJson<GoliTournament.Tournament>(data);
                DateTime endDateOfTournament = DateTime.Parse(tournament.endDate);
                GameController.Controller().DataManager.Tournament = tournament;
            }
        });
    }
}
