/*
 * Shows the seven-day daily login reward panel, lets the player swipe between day cards, and
 * handles collecting today's reward and the optional rewarded-video bonus. Awake snapshots the
 * reward data and the number of days since the last collection, and CheckRewardPanel uses that
 * snapshot to decide whether to open the panel and bind each day to a DailyLoginItem. Update turns
 * a mouse press and release into swipes that step an Animator through numbered triggers.
 * RewardCollected stamps today's date, and the Wait coroutine then hides the panel, refills the
 * list after the seventh day, saves and reloads the login data, and refreshes the HUD.
 */
using System; using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI; public class DailyLoginController : MonoBehaviour ,IBackButtonSubscriber,IVideoUser{



    /// <summary>
    /// A release counts as a swipe only if it comes less than maxTime seconds after the press and
    /// travels more than minSwipeDist pixels.
    /// </summary>
    public float maxTime;
    public float minSwipeDist;
    private float startTime;
    private float endTime;
    private Vector3 startPos;
    private Vector3 endPos;
    private float swipeDistance;
    private float swipeTime;
    private int swipeNumber;
    /// <summary>
    /// Gates Swipe; the Wait coroutine turns it off after a collection.
    /// </summary>
    private bool swipeBool = true;
    public Animator swipeAnim;
    public Animator openingAnim;
    public HUD hud;
    public GameObject rewardPanel;
    private GameController controller;
    private DailyRewardTemp dailyReward;
    private DateTime lastRewarded;
    private List<DailyDayBase> rewardsOfSevenDays;
    private int daysCompleted;
    public List<DailyLoginItem> itemList;
    public Button videoButton;
    public bool isActive;
    private TimeSpan diff;

    private void Awake()
    {
        controller = GameController.Controller();
        dailyReward = controller.DataManager.DailyReward;
        rewardsOfSevenDays = dailyReward.RewardsOfSevenDays;
        // Computed only once, so CheckRewardPanel sees the gap as it was at Awake; with the
        // default LastCollectionDate of yesterday this gives 1 day and the panel opens.
        diff = DateTime.Today - GameController.Controller().DataManager.DailyReward.LastCollectionDate;
        swipeNumber = 1;
    }

    public void CheckRewardPanel()
    {
        if(diff.Days > 0)
        {
            isActive = true;
            rewardPanel.SetActive(true);
            SetRewardedData();
        }
        else
        {
            rewardPanel.gameObject.SetActive(false);
        }
        
    }

    void Start()
    {
        videoButton.onClick.AddListener(() => {
            AdController.GetAdController().ShowAd(this, "dailylogin");
        });
    }
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startTime = Time.time;
            startPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            endTime = Time.time;
            endPos = Input.mousePosition;

            swipeDistance = (endPos - startPos).magnitude;
            swipeTime = endTime - startTime;

            if (swipeTime < maxTime && swipeDistance > minSwipeDist && swipeBool)
            {
                Swipe();
            }
        }
    }

    void SetRewardedData()
    {
        for (int i = 0; i < rewardsOfSevenDays.Count; i++)
        {
            // Requires itemList to have at least as many entries as rewardsOfSevenDays.
            itemList[i].SetInfo(rewardsOfSevenDays[i],this, i);
        }
        for (int i = 0; i < rewardsOfSevenDays.Count; i++)
        {
            if (rewardsOfSevenDays[i].IsCollected)
            {
                daysCompleted += 1;
                Debug.Log("Completed Days " + daysCompleted);
                itemList[i].AlreadyCollected();
            }
        }
        // Today's card is the first one not yet collected: with days 1 to 3 collected,
        // daysCompleted is 3, itemList[3] opens and the Animator gets trigger "4". At least one
        // day must still be uncollected for this index to be in range.
        itemList[daysCompleted].OpenForToday();
        swipeAnim.SetTrigger((daysCompleted+1).ToString());
        swipeNumber = daysCompleted+1;
       
    }

    void Swipe()
    {
        Vector2 deltaSwipe = (endPos - startPos);


        // Only swipes that are mostly sideways are handled; vertical swipes do nothing.
        if (Mathf.Abs(deltaSwipe.x) > Mathf.Abs(deltaSwipe.y))
        {
            Debug.Log("Its Horizontal swipe");
            // A right swipe steps back one card and fires a negative trigger: from 3 it goes to 2
            // and fires "-2", and from 1 it wraps to 8 and fires "-8". While swipeNumber is 8,
            // further right swipes are ignored.
            if (deltaSwipe.x >= 1 && swipeNumber != 8)
            {                                   //RightSwipe
               
                Debug.Log("Right Swipe");
                swipeNumber = swipeNumber - 1;
                if(swipeNumber == 0)
                {
                    swipeNumber = 8;
                }
                Debug.Log(swipeNumber);
                swipeAnim.SetTrigger((-swipeNumber).ToString());
                if(swipeNumber <= -6)
                {
                    swipeNumber = -6;
                }
            }

            else if (deltaSwipe.x < 0)
            {                                   //LeftSwipe
               
                Debug.Log("left swipe");
                // A left swipe steps forward: from 8 it restarts at 1 and then moves to 2, firing
                // "2"; from 7 it fires "8" and is then held at 7.
                if(swipeNumber == 8)
                {
                    swipeNumber = 1;
                }
                swipeNumber = swipeNumber + 1; 
                Debug.Log("Swipe " + swipeNumber);
                swipeAnim.SetTrigger((swipeNumber).ToString());
                if(swipeNumber >= 7)
                {
                    swipeNumber = 7;
                }
            }
         

        }


    }

    private void CloseRewardPanel()
    {
        rewardPanel.gameObject.SetActive(false);
    }

    public void BackPressed()
    {
    }

    public void VideoCompleted()
    {
       // Runs when the ad finishes: it boosts today's card, hides the button so it can't be
       // pressed again here, and re-reads the reward list.
       itemList[daysCompleted].IncreaseReward();
        videoButton.gameObject.SetActive(false);
        controller = GameController.Controller();
        dailyReward = controller.DataManager.DailyReward;
        rewardsOfSevenDays = dailyReward.RewardsOfSevenDays;
        AnalyticsManager.Controller().AdAnalysis("Daily_Login");
    }

    public void RewardCollected()
    {
        GameController.Controller().DataManager.DailyReward.LastCollectionDate = DateTime.Today;
        AnalyticsManager.Controller().DailyLoginCollect();
        StartCoroutine(Wait());
       
    }

    IEnumerator Wait()
    {
        // Saving waits a frame after the list may have been refilled, and loading waits a frame
        // after saving.
        yield return Waitings.WAIT_ONE;
        rewardPanel.gameObject.SetActive(false);
        // A daysCompleted of 6 means today's claim was the seventh day, so a fresh set of seven is
        // generated before saving.
        if (daysCompleted == 6)
        {
            GameController.Controller().DataManager.DailyReward.PopulateRewardList();
        }
        yield return Waitings.END_OF_FRAME;
        GameController.Controller().DataManager.SaveDailyLogin();
        yield return Waitings.END_OF_FRAME;
        GameController.Controller().DataManager.LoadDailyLogin();
        isActive = false;
        HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.INCREASE);
        yield return Waitings.WAIT_POINT_FIVE;
        HUD.Controller().CoinFallAnim();
        yield return Waitings.WAIT_ONE;
        swipeBool = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].DeactiveAllParticle();
        }
        HUD.Controller().SaveHUDData();
    }



}
