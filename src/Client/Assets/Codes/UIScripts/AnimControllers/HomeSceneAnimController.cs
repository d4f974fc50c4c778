/*
 * Plays the home screen's staggered UI entry and exit animations by firing Animator triggers in a
 * timed sequence from coroutines. HomeSceneControllerTemp starts AnimExit and ItemEntry while
 * switching tabs. AnimExit sets that controller's isDefaultState flag, and the controller's entry
 * coroutines poll that flag before they continue. On the first entry it also shows the winner
 * chest popup and asks DailyLoginController to check the reward panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeSceneAnimController : MonoBehaviour {

    public Animator hudAnim, playerProfileAnim, freeChestAnim, gameChestAnim;
    public List<Animator> chestSlotAnimList;
    public Animator lowerItemAnim;
    public Animator feedaBackAnim;
    public Animator playButtonAnim;
    public Animator questButtonAnimator;

    private HomeSceneControllerTemp homeSceneController;
    private DailyLoginController dailyLoginController;
    public FreePinChest pinChest;
    private bool isWonCurrentGame;

    /// <summary>
    /// Trigger names are hashed once per instance, so each SetTrigger call passes an int id instead
    /// of a string.
    /// </summary>
    private int ANIM_ENTRY = Animator.StringToHash("entry");
    private int ANIM_OUT = Animator.StringToHash("exit");
    private int BLINKING = Animator.StringToHash("blink");
    private int ANIM_CLOSE = Animator.StringToHash("close");

    private void Awake()
    {
        // Both controllers are looked up on this same GameObject, so the home scene controller and
        // daily login controller must sit beside this component.
        homeSceneController = GetComponent<HomeSceneControllerTemp>();
        dailyLoginController = GetComponent<DailyLoginController>();
        Debug.Log(GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame + " WINN CORRENT GAME");
        // The won-game flag is copied here once. Only this local copy is cleared after the popup,
        // so the popup appears at most once per instance.
        isWonCurrentGame = GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame;
        Debug.LogError(isWonCurrentGame);
    }
    private void Start()
    {
        // In the normal flow the full entry sequence runs. When the scene was opened from
        // customization, the HUD comes in and control goes straight to the shop state instead.
        if (!GameController.Controller().DataManager.IsCustomizationScene)
        {
            StartCoroutine(CheckAnim());
        }
        else
        {
            Debug.LogError("CUstoMIXATIN");
            StartCoroutine(ShopHomeEntry());
        }
    }

    private IEnumerator CheckAnim()
    {
        yield return Waitings.END_OF_FRAME;
        StartCoroutine(AnimControllerEntry());
    }

    /// <summary>
    /// Full first-time entry order: HUD and lower panel, then profile, then both chests, then each
    /// slot one after another, then play button, feedback and quest button. After that come the
    /// optional winner chest popup, quest blinking and the daily login check.
    /// </summary>
    public IEnumerator AnimControllerEntry()
    {
        yield return Waitings.WAIT_POINT_TWO;
        hudAnim.SetTrigger(ANIM_ENTRY);
        lowerItemAnim.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_THREE;
        playerProfileAnim.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_THREE;
        freeChestAnim.SetTrigger(ANIM_ENTRY);
        gameChestAnim.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_THREE;
        // Slots enter one at a time with a short wait between each, so the first slot in the list
        // animates first.
        for (int a = 0; a <chestSlotAnimList.Count; a++)
        {
            chestSlotAnimList[a].SetTrigger(ANIM_ENTRY);
            yield return Waitings.WAIT_POINT_ONE;
        }
        yield return Waitings.WAIT_POINT_THREE;

        yield return Waitings.END_OF_FRAME;

        playButtonAnim.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_TWO;
        feedaBackAnim.SetTrigger(ANIM_ENTRY);
        questButtonAnimator.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_FIVE;
        if (isWonCurrentGame)
        {
            Debug.LogError("Won the current Game, Show winning Chest chest here");
            isWonCurrentGame = false;
            homeSceneController.WinnerChestGainPopup();
        }
        yield return Waitings.WAIT_ONE;
        questButtonAnimator.SetTrigger(BLINKING);
        dailyLoginController.CheckRewardPanel();
        System.GC.Collect();
    }

    /// <summary>
    /// Slots are triggered from last to first, but there is no wait inside the loop, so all of them
    /// start in the same frame. The lower panel and HUD are not sent out here.
    /// </summary>
    public IEnumerator AnimExit()
    {
        yield return Waitings.WAIT_POINT_TWO;
        for(int i = chestSlotAnimList.Count - 1; i >= 0; i--)
        {
            chestSlotAnimList[i].SetTrigger(ANIM_OUT);
        }
        freeChestAnim.SetTrigger(ANIM_OUT);
        gameChestAnim.SetTrigger(ANIM_OUT);
        playerProfileAnim.SetTrigger(ANIM_OUT);
        playButtonAnim.SetTrigger(ANIM_OUT);
        feedaBackAnim.SetTrigger(ANIM_CLOSE);
        questButtonAnimator.SetTrigger(ANIM_OUT);
        yield return Waitings.WAIT_POINT_FIVE;
        // Setting this releases any controller coroutine that is waiting for the default state
        // before it plays the next panel's entry.
        homeSceneController.isDefaultState = true;

    }

    /// <summary>
    /// Re-entry after leaving the home tab. Each animator's current state on layer 0 is checked
    /// first, and the entry trigger fires only if it is not already in its shown state, so visible
    /// items do not replay. When finished it starts quest blinking and lowers the input barrier
    /// raised by ButtonClicked.
    /// </summary>
    public IEnumerator ItemEntry()
    {
        AnimatorStateInfo t = playerProfileAnim.GetCurrentAnimatorStateInfo(0);
        if (!t.IsName("PlayerProfileEntry"))
        {
            yield return Waitings.WAIT_POINT_ONE;
            playerProfileAnim.SetTrigger(ANIM_ENTRY);
        }
        AnimatorStateInfo s = freeChestAnim.GetCurrentAnimatorStateInfo(0);
        if (!s.IsName("ChestSlotVisible"))
        {
            yield return Waitings.WAIT_POINT_FIVE;
            freeChestAnim.SetTrigger(ANIM_ENTRY);
            gameChestAnim.SetTrigger(ANIM_ENTRY);
        }
        yield return Waitings.WAIT_POINT_FIVE;
        for (int a = 0; a < chestSlotAnimList.Count; a++)
        {
            AnimatorStateInfo stateInfo = chestSlotAnimList[a].GetCurrentAnimatorStateInfo(0);
            if (!stateInfo.IsName("ChestSlotVisible"))
            {
                chestSlotAnimList[a].SetTrigger(ANIM_ENTRY);
                yield return Waitings.WAIT_POINT_ONE;
            }
        }
        yield return Waitings.WAIT_POINT_ONE;
        {
            AnimatorStateInfo z = lowerItemAnim.GetCurrentAnimatorStateInfo(0);
            if (!z.IsName("LowerItemEntry"))
            {
                lowerItemAnim.SetTrigger(ANIM_ENTRY);
            }
        }
        yield return Waitings.WAIT_POINT_TWO;
        {
            AnimatorStateInfo d = playButtonAnim.GetCurrentAnimatorStateInfo(0);
            if (!d.IsName("BallEntryAnim"))
            {
                playButtonAnim.SetTrigger(ANIM_ENTRY);
            }
        }
        yield return Waitings.WAIT_ONE;
        {
            AnimatorStateInfo f = feedaBackAnim.GetCurrentAnimatorStateInfo(0);
            if (!f.IsName("BallEntry"))
            {
                feedaBackAnim.SetTrigger(ANIM_ENTRY);
            }
        }
        if (!questButtonAnimator.GetCurrentAnimatorStateInfo(0).IsName("DefaultMovement"))
        {
            questButtonAnimator.SetTrigger(ANIM_ENTRY);
        }
        Debug.Log("Its here");
        yield return Waitings.WAIT_ONE;
        questButtonAnimator.SetTrigger(BLINKING);
        homeSceneController.DeactivateBarrier();
        yield return Waitings.END_OF_FRAME;
    }

    /// <summary>
    /// Brings in the HUD and any hidden chest slots, then routes the controller to the inventory
    /// state.
    /// </summary>
    private IEnumerator InventoryEntry()
    {
        hudAnim.SetTrigger(ANIM_ENTRY);
        for (int a = 0; a < chestSlotAnimList.Count; a++)
        {
            AnimatorStateInfo stateInfo = chestSlotAnimList[a].GetCurrentAnimatorStateInfo(0);
            if (!stateInfo.IsName("ChestSlotVisible"))
            {
                chestSlotAnimList[a].SetTrigger(ANIM_ENTRY);
                yield return Waitings.WAIT_POINT_ONE;
            }
        }
        yield return Waitings.WAIT_POINT_ONE;
        homeSceneController.ButtonClicked(HomeSceneButtonState.INVENTORY_STATE);
    }

    /// <summary>
    /// The controller's ButtonClicked runs while IsCustomizationScene is still true, so its
    /// CurrentStateExit only sets isDefaultState instead of playing exit animations. The flag is
    /// cleared afterwards.
    /// </summary>
    private IEnumerator ShopHomeEntry()
    {
        hudAnim.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_ONE;
        homeSceneController.SetHomeSceneCurrentState(HomeSceneButtonState.SHOP_STATE);
        homeSceneController.ButtonClicked(HomeSceneButtonState.SHOP_STATE);
        GameController.Controller().DataManager.IsCustomizationScene = false;
    }

    public void LowerPanelEntry()
    {
        lowerItemAnim.SetTrigger(ANIM_ENTRY);  
    }

    public void LowerPanelExit()
    {
        lowerItemAnim.SetTrigger(ANIM_OUT);
    }

    public void ChestSlotEntry()
    {
        StartCoroutine(SlotEntryRoutine());
    }

    /// <summary>
    /// Unlike ItemEntry, this triggers every slot without checking its current state.
    /// </summary>
    private IEnumerator SlotEntryRoutine()
    {
        for (int a = 0; a < chestSlotAnimList.Count; a++)
        {
            chestSlotAnimList[a].SetTrigger(ANIM_ENTRY);
            yield return Waitings.WAIT_POINT_ONE;
        }
    }

}
