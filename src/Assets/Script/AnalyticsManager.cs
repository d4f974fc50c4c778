/*
 * Forwards gameplay, shop, social, tutorial and session actions to Unity Analytics as named custom
 * events, most without parameters and some with a small dictionary of values. One instance
 * registers itself in Awake and is reached through Controller(). All event names and parameter
 * keys are read from the AnalyticsCustomEvent object built in Awake, so no method can send before
 * Awake has run. Per-ball details build up in private string fields through the Set methods and
 * the shot and NPC-hit methods, and SetRun sends them together as one ball-details event. GameTime
 * reports the minutes elapsed since the time stored through GameSeesionTime.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsManager : MonoBehaviour
{
	/// <summary>
	/// Shared instance returned by Controller(). It stays null until some instance's Awake runs, so
	/// callers reaching it earlier get null.
	/// </summary>
	static AnalyticsManager controller;
	AnalyticsCustomEvent customEvent;
	/// <summary>
	/// Per-ball values sent by SendToBallDatails. They keep their last value after each send and
	/// are never cleared. For example, isNpcHit stays "DogHit" on later balls until another hit
	/// method or SetIsNpcHit changes it. Any field never set is null and goes into the event
	/// dictionary as null.
	/// </summary>
	private string stageName, bowlingLength, battingSide, ballNumber, isSuperShotPlayed, run, isNpcHit;
	/// <summary>
	/// Values written to battingSide by the three shot methods, so ball details carry one of these
	/// names.
	/// </summary>
	const string RIGHTSIDESHOT = "RightSideShot";
	const string CENTERSHOT = "CenterShot";
	const string LEFTSIDESHOT = "LeftSideShot";
	/// <summary>
	/// Reference time in seconds, set only through GameSeesionTime. Left at its default of 0,
	/// GameTime measures from when Time.time started counting.
	/// </summary>
	private float gameTime;

	public static AnalyticsManager Controller()
	{
		return controller;
	}

	void Awake()
	{
		// Only the first instance to wake becomes the shared controller. Later instances do not
		// replace it.
		if (controller == null)
		{
			controller = this;
		}

		// Every instance builds its own event-name holder, including instances that never become
		// the shared controller.
		customEvent = new AnalyticsCustomEvent();

	}

	public void TournamentMatchCount()
	{
		Analytics.CustomEvent(customEvent.EVENT_TOURNAMENT_MATCH);
	}
	public void PvpButton()
	{
		Analytics.CustomEvent(customEvent.EVENT_PVP_BUTTON);
	}

	public void RandomPlayer()
	{
		Analytics.CustomEvent(customEvent.EVENT_PVP_RANDOM_PLAYER);
	}

	public void FBFriends()
	{
		Analytics.CustomEvent(customEvent.EVENT_FB_FRIENDS);
	}
	public void EnergyGainAd()
	{
		Analytics.CustomEvent(customEvent.EVENT_ENERGY_GAIN);
	}

	public void PvpMatchStart()
	{
		Analytics.CustomEvent(customEvent.EVENT_PVP_MATCH_START);
	}

	public void PvpMatchEnd()
	{
		Analytics.CustomEvent(customEvent.EVENT_PVP_MATCH_END);
	}

	public void PvpDisconnect()
	{
		Analytics.CustomEvent(customEvent.EVENT_PVP_DISCONNECTS);
	}

	public void SuperStackPurchase()
	{
		Analytics.CustomEvent(customEvent.EVENT_SUPER_STACK_PURCHASE);
	}
	public void SuperStackUse()
	{
		Analytics.CustomEvent(customEvent.EVENT_SUPER_STACK_USE);
	}

	public void QuickPlayButton()
	{
		Analytics.CustomEvent(customEvent.EVENT_QUICK_PLAY_BUTTON);
	}
	public void QuickPlayStart()
	{
		Analytics.CustomEvent(customEvent.EVENT_QUICK_PLAY_START);
	}

	public void QuickPlayEnd()
	{
		Analytics.CustomEvent(customEvent.EVENT_QUCIK_PLAY_END);
	}

	public void DailyLoginCollect()
	{
		Analytics.CustomEvent(customEvent.EVENT_DAILY_LOGIN);
	}
	
	public void WinningStreak()
	{
		Analytics.CustomEvent(customEvent.EVENT_WINNGNG_STREAKS);
	}
	public void CustomizeButton()
	{
		Analytics.CustomEvent(customEvent.EVENT_CUSTOMIZED_BUTTON);
	}
	public void EmojiUse()
	{
		Analytics.CustomEvent(customEvent.EVENT_EMOJI_BUTTON);
	}

	public void NPCHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_ALL_NPC_HIT);
	}
	
	public void WicketTaken()
	{
		Analytics.CustomEvent(customEvent.EVENT_WICKETS_TAKEN);
	}

	/// <summary>
	/// The four character hit methods also record which NPC was hit for the next ball-details
	/// event. NPCHit, CngHit, TreeHit and GlassBreak send only their own event and leave isNpcHit
	/// unchanged.
	/// </summary>
	public void ChickenHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_CHICKEN_HIT);
		SetIsNpcHit("ChickenHit");
	}
	public void DogHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_DOG_HIT);
		SetIsNpcHit("DogHit");
	}

	public void OldManHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_OLDMAN_HIT);
		SetIsNpcHit("oldMan");
	}
	public void OldWomanHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_OLDWOMAN_HIT);
		SetIsNpcHit("oldWoman");
	}
	public void CngHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_CNG_HIt);
	}

	public void TreeHit()
	{
		Analytics.CustomEvent(customEvent.EVENT_TREE_HIT);
	}
	public void GlassBreak()
	{
		Analytics.CustomEvent(customEvent.EVENT_GLASS_HIT);
	}
	

	public void SixRuns(){
		Analytics.CustomEvent(customEvent.EVENT_6_RUNS);
	}
	
	public void FourRuns(){
		Analytics.CustomEvent(customEvent.EVENT_4_RUNS);
	}
	
	public void TwoRuns(){
		Analytics.CustomEvent(customEvent.EVENT_2_RUNS);
	}
	
	public void OneRun(){
		Analytics.CustomEvent(customEvent.EVENT_1_RUNS);
	}

	/// <summary>
	/// The side is stored before the event is sent, so a later SetRun on this ball reports it.
	/// </summary>
	public void LeftShotPlayed()
	{
		SetBattingSide(LEFTSIDESHOT);
		Analytics.CustomEvent(customEvent.EVENT_LEFT_SIDE_SHOT);
	}
	
	public void RightSideShot()
	{
		SetBattingSide(RIGHTSIDESHOT);
		Analytics.CustomEvent(customEvent.EVENT_RIGHT_SIDE_SHOT);
	}
	
	public void CenterShot(){
		SetBattingSide(CENTERSHOT);
		Analytics.CustomEvent(customEvent.EVENT_CENTER_SHOT);
	}
	
	/// <summary>
	/// The length methods only send their own event and do not set bowlingLength. Ball details get
	/// a length only through SetBowlingLength.
	/// </summary>
	public void ShortLengthBall()
	{
		Analytics.CustomEvent(customEvent.EVENT_SHORT_LENGTH_BALL);
	}
	
	public void GoodLenthBall()
	{
		Analytics.CustomEvent(customEvent.EVENT_GOOD_LENGTH_BALL);
	}
	
	public void FullLengthBall()
	{
		Analytics.CustomEvent(customEvent.EVENT_FULL_LENGTH_BALL);
	}
	
	public void BotMatchStart()
	{
		Analytics.CustomEvent(customEvent.EVENT_BOT_MATCH_START);
	}
	
	public void BotMatchEnd()
	{
		Analytics.CustomEvent(customEvent.EVENT_BOT_MATCH_END);
	}
	
	public void NeighbourhoodTap()
	{
		Analytics.CustomEvent(customEvent.EVENT_NEIGHBOURHOOD);
	}

	public void HomeSceneEvent()
	{
		Analytics.CustomEvent(customEvent.EVENT_HOME_SCENE);
	}

	public void ShopScene()
	{
		Analytics.CustomEvent(customEvent.EVENT_SHOP_SCENE);
	}
	
	public void TimerChest()
	{
		Analytics.CustomEvent(customEvent.EVENT_TIMER_CHEST);
	}
	
	public void PinChest()
	{
		Analytics.CustomEvent(customEvent.EVENT_PIN_CHEST);
	}
	
	public void GlobalChatting()
	{
		Analytics.CustomEvent(customEvent.EVENT_GLOBAL_CHATTING);
	}
	
    public void PrivateChatting()
    {
        Analytics.CustomEvent(customEvent.EVENT_PRIVATE_CHATTING);
    }
	public void PremiumOutfit()
	{
		Analytics.CustomEvent(customEvent.EVENT_PREMIUM_OUTFIT);
	}
	
	public void FriendChallenge()
	{
		Analytics.CustomEvent(customEvent.EVENT_FRIEND_CHALLENGE);
	}

	public void FeedBackSend()
	{
		Analytics.CustomEvent(customEvent.EVENT_FEEDBACK_SEND);
	}

	/// <summary>
	/// The enum member's name is sent as the chest-type parameter value.
	/// </summary>
	public void ChestOpenedWithType(ChestType chestType)
	{
		Analytics.CustomEvent(customEvent.EVENT_CHEST_OPENED, new Dictionary<string, object>
			{
				{ customEvent.PARAM_CHEST_TYPE, chestType.ToString() }
			});
	}

	public void ChestScrapedWithType(ChestType chestType)
	{
		Analytics.CustomEvent(customEvent.EVENT_CHEST_SCRAP, new Dictionary<string, object>
			{
				{ customEvent.PARAM_CHEST_TYPE, chestType.ToString() }
			});
	}

	
	/// <summary>
	/// Maps the character index to a gender label: 5 or lower gives "M" (0, 5 and negative values
	/// alike), and 6 or higher gives "F". The starting value is replaced on both branches.
	/// </summary>
	public void SendCharacterChoice(int index)
	{
		var gender = "M";
		if (index <= 5)
		{
			gender = "M";
		}
		else
		{
			gender = "F";
		}
		
		// The derived label and the raw index are sent together, so each index can still be told
		// apart in the data.
		Analytics.CustomEvent(customEvent.EVENT_GENDER_SELECTION, new Dictionary<string, object>
			{
				{ customEvent.PARAM_GENDER, gender },
				{ customEvent.PARAM_GENDER_INDEX, index }
			});
	}



	public void VelrolorChestBuy()
	{
		Analytics.CustomEvent(customEvent.EVENT_VELROLOR_CHEST_BUY);
	}
	
	
	public void DailyQuestLevel(string questLevel)
	{
		Analytics.CustomEvent(customEvent.EVENT_DAILY_QUEST, new Dictionary<string, object> 
			{
				{ customEvent.PARAM_QUEST_LEVEL, questLevel }
			});
	}
	public void VelrolorPointBuy(string packLevel)
	{
		Analytics.CustomEvent(customEvent.EVENT_VELROLOR_POINT_BUY, new Dictionary<string, object> 
			{
				{ customEvent.PARAM_VELROLOR_POINT_PACK, packLevel }
			});
	}
	
	
	public void CoinBuy(string packLevel,string currency)
	{
		Analytics.CustomEvent(customEvent.EVENT_COIN_BUY, new Dictionary<string, object>
			{
				{ customEvent.PARAM_COIN_PACK, packLevel },
				{ customEvent.PARAM_COIN_SPEND_CURRENCY, currency }
			});
	}

	public void GameTime()
	{
		// Converts elapsed seconds into minutes. For example, with gameTime at 30 and Time.time at
		// 150, this gives (150 - 30) / 60 = 2.
		float currentGameTime = (Time.time - gameTime)/60f;
		Analytics.CustomEvent(customEvent.EVENT_GAMEPLAY_TIME, new Dictionary<string, object>
		{
			{customEvent.PARAM_GAMETIME, currentGameTime}
		});
	}

	/// <summary>
	/// Write-only. GameTime subtracts this value from Time.time, so it must be a Time.time reading
	/// taken at session start.
	/// </summary>
	public float GameSeesionTime
	{
		set { gameTime = value; }
	}

	public void PremiumCostume(string itemName)
	{
		Analytics.CustomEvent(customEvent.EVENT_PREMIEUM_COSTUME, new Dictionary<string, object>
		{
			{customEvent.PARAM_PREMIUM_COSTUME_NAME, itemName}
		});
	}
	public void GameShopItem(string itemName)
	{
		Analytics.CustomEvent(customEvent.EVENT_GAME_SHOP_ITEM, new Dictionary<string, object>
		{
			{customEvent.PARAM_GAME_SHOP_ITEM_NAME, itemName}
		});
	}
	public void SubscriptionStatus(string statusName)
	{
		Analytics.CustomEvent(customEvent.EVENT_SUBSCRIPTION_STATUS, new Dictionary<string, object>
		{
			{customEvent.PARAM_SUBSCRIPTION_STATUS_NAME, statusName}
		});
	}
	
	public void VelrolorShopItem(string itemName)
	{
		Analytics.CustomEvent(customEvent.EVENT_VELROLOR_SHOP_ITEM, new Dictionary<string, object>
		{
			{customEvent.PARAM_VELROLOR_SHOP_ITEM_NAME, itemName}
		});
	}
	
	public void MapAreaName(string areaName)
	{
		Analytics.CustomEvent(customEvent.EVENT_MAP_AREA, new Dictionary<string, object>
		{
			{customEvent.PARAM_MAP_AREA_NAME, areaName}
		});
	}
	
	public void FirstMapName(string areaName)
	{
		Analytics.CustomEvent(customEvent.EVENT_FIRST_MAP, new Dictionary<string, object>
		{
			{customEvent.PARAM_FIRST_MAP_NAME, areaName}
		});
	}
	
	/// <summary>
	/// The area name is sent under the stage-name key, the same key that ball details and
	/// StageWiseMatchType use.
	/// </summary>
	public void QuickPlayMatches(string areaName)
	{
		Analytics.CustomEvent(customEvent.EVENT_QUICK_PLAY_MATCHES, new Dictionary<string, object>
		{
			{customEvent.PARAM_STAGE_NAME, areaName}
		});
	}

	/// <summary>
	/// Takes every value as an argument, so it can be called directly without touching the stored
	/// per-ball fields.
	/// </summary>
	public void BallDetails(string stageName, string bowlingLength, string battingSide, string ballNumber, string isSuperShotPlayed, string run, string isNpcHit)
	{
		Analytics.CustomEvent(customEvent.EVENT_BALL_DETAILS, new Dictionary<string, object>
		{
			{ customEvent.PARAM_STAGE_NAME, stageName },
			{ customEvent.PARAM_BALL_LENGTH, bowlingLength },
			{ customEvent.PARAM_BATTING_SIDE, battingSide },
			{ customEvent.PARAM_BALL_NUMBER, ballNumber },
			{ customEvent.PARAM_IS_SUPERSHOT_PLAYED, isSuperShotPlayed },
			{ customEvent.PARAM_RUN, run },
			{ customEvent.PARAM_IS_NPC_HIT, isNpcHit }
		});
	}

	/// <summary>
	/// Sends whatever the stored fields currently hold, including values left over from earlier
	/// balls.
	/// </summary>
	public void SendToBallDatails()
	{
		BallDetails(stageName, bowlingLength, battingSide, ballNumber, isSuperShotPlayed, run, isNpcHit);
	}
	public void SetStageName(string val)
	{
		stageName = val;
	}
	public void SetBowlingLength(string val)
	{
		bowlingLength = val;
	}
	public void SetBattingSide(string val)
	{
		battingSide = val;
	}
	public void SetBallNumber(string val)
	{
		ballNumber = val;
	}
	public void SetIsSuperShotPlayed(string val)
	{
		isSuperShotPlayed = val;
	}
	/// <summary>
	/// Storing the run is what triggers the send. Every other per-ball setter must be called before
	/// this one, or its value lands on the next ball's event.
	/// </summary>
	public void SetRun(string val)
	{
		run = val;
		SendToBallDatails();
	}
	public void SetIsNpcHit(string val)
	{
		isNpcHit = val;
	}
	
	public void AdAnalysis(string adPosition)
	{
		Analytics.CustomEvent(customEvent.EVENT_AD_ANALYSIS, new Dictionary<string, object>
		{
			{customEvent.PARAM_AD_POSITION, adPosition}
		});
	}
	
	/// <summary>
	/// Reuses the chest-type key from ChestOpenedWithType, but the value is any free-form string
	/// instead of an enum name.
	/// </summary>
	public void ChestAnalysis(string chestName)
	{
		Analytics.CustomEvent(customEvent.EVENT_CHEST_ANALYSIS, new Dictionary<string, object>
		{
			{customEvent.PARAM_CHEST_TYPE, chestName}
		});
	}

	public void TournamentEntrySuccessfully()
	{
		Analytics.CustomEvent(customEvent.EVENT_TOURNAMENT_ENTRY);
	}
	
	public void TutorialSkip()
	{
		Analytics.CustomEvent(customEvent.EVENT_TUTORIAL_SKIP);
	}
	
	public void TutorialCompleted()
	{
		Analytics.CustomEvent(customEvent.EVENT_COMPLETED_TUTORIAL);
	}
	
	public void HomeSceneTV()
	{
		Analytics.CustomEvent(customEvent.EVENT_HOME_SCENE_TV_AD);
	}

	public void HomeButtonClose()
	{
		Analytics.CustomEvent(customEvent.EVENT_HOME_BUTTON_CLOSE);
	}
	
	public void TitleSceneGameStart()
	{
		Analytics.CustomEvent(customEvent.EVENT_TITLE_SCENE_GAME_START);
	}

	public void UserLog()
	{
		Analytics.CustomEvent(customEvent.EVENT_USER_LOG);
	}

	public void ProUser()
	{
		Analytics.CustomEvent(customEvent.EVENT_PRO_USER);
	}
	
	public void NormalUser()
	{
		Analytics.CustomEvent(customEvent.EVENT_NORMAL_USER);
	}
	
	public void EliteUser()
	{
		Analytics.CustomEvent(customEvent.EVENT_ELITE_USER);
	}

	/// <summary>
	/// The match type is passed first here, while the dictionary lists the stage name first.
	/// </summary>
	public void StageWiseMatchType(string matchType,string stageName)
	{
		Analytics.CustomEvent(customEvent.EVENT_STAGE_WISE_MATCH_TYPE, new Dictionary<string, object>
		{
			{customEvent.PARAM_STAGE_NAME, stageName},
			{customEvent.PARAM_MATCH_TYPE, matchType}
		});
	}
}
