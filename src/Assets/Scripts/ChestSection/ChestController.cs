/*
 * Runs the row of chest slots: Start loads saved chest data, restores each saved slot by its key,
 * then links every slot back to this controller. Opening a slot's chest picks the tier animation
 * in ChestOpening, which reports back through IChestExploison, and ChestOpeningDone frees the slot
 * and saves. If the current game was won, ActivateWinnerChest shows ChestGainPopUp, whose OK
 * button calls SetChestToSlot to start the chest's timer in the first free slot. When no slot is
 * free, a busy notice is shown instead.
 */
using System. Collections. Generic;
using TMPro;
using UnityEngine;
using UnityEngine. Analytics;
using UnityEngine. UI;

public class ChestController : MonoBehaviour, IChestExploison {
    public ChestGainPopUp chestGainPopUp;

    private GameController controller;
    public List<ChestSlotItem> chestSlotList;
    private ChestFactory chestFactory;
    private ChestSlotItem openingChestSlot;

    public ChestExplosionModule chestExplosionModule;

    public ChestOpening chestOpening;

    private int tapCount = 0;
    private ChestBase timeChest;
    private ChestBase selectedCommonChest;

    private ChestSaveData chestSaveData;
    private bool isSlotsareBsy;
    public int emptyChestSlot;
    public GameObject bsySlotPanel;

    public Button bsySlotNotificationPopUpCloseButton;

    public Animator bsySlotNotificationPopUp;
    void Awake () {
        controller = GameController. Controller ();
        chestFactory = controller. DataManager. ChestFactory;
        chestSaveData = controller. DataManager. ChestSaveData;
        chestOpening = GetComponent<ChestOpening> ();
    }

    void Start () {
        GameController. Controller (). DataManager. LoadChestData ();
        Dictionary<int, SaveChest> chestSavedData = GameController.Controller().DataManager.ChestSaveData.GetSavedChest();
        List<int> keyList = new List<int>(chestSavedData.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            Debug.Log(keyList[i]);
            // Each saved key is used directly as an index into chestSlotList, so a key at or past
            // the list's count throws here.
            chestSlotList[keyList[i]].SetSlotStatus(GameController.Controller().DataManager.ChestSaveData.GetSavedChest()[keyList[i]], keyList[i]);
        }

        for (int i = 0; i < chestSlotList.Count; i++) {
            chestSlotList[i]. SetController (this);

        }

        bsySlotNotificationPopUpCloseButton.onClick.AddListener(()=>{
            bsySlotPanel.SetActive(false);
        });
    }

    /// <summary>
    /// The slot is remembered so ChestOpeningDone can free it. A chest type other than the four
    /// tiers below still logs analytics but starts no opening.
    /// </summary>
    internal void OpenCommonChest (ChestBase chestType, ChestSlotItem openingChestSlot) {
        AnalyticsManager. Controller (). ChestOpenedWithType (chestType.ChestType);
        this.openingChestSlot = openingChestSlot;
        selectedCommonChest = chestType;
        if (chestType.ChestType == ChestType.BRONZE) {
            chestOpening. ActivateBronze (this);
        } else if (chestType.ChestType == ChestType.SILVER) {
            chestOpening. ActivateSilver (this);
        } else if (chestType.ChestType == ChestType.GOLD) {
            chestOpening. ActivateGold (this);
        } else if (chestType.ChestType == ChestType.PLATINUM) {
            chestOpening. ActivatePlatinum (this);
        }
    }
    /// <summary>
    /// There are two paths, chosen by openingChestSlot. With a slot, that slot is freed, data is
    /// saved, and the winner popup follows if the game was won. With null, which is the time-chest
    /// path, data is saved and the game returns to the home scene.
    /// </summary>
    internal void ChestOpeningDone () {
        Debug. Log ("Chest opening done");
        if (openingChestSlot != null) {
            openingChestSlot. MakeSlotFree ();
            GameController. Controller (). DataManager. SaveCentralTimer ();
            GameController. Controller (). DataManager. SaveChestData ();
            if (GameController. Controller (). DataManager. GetMiscGameData.IsWonCurrentGame) {
                ActivateWinnerChest ();
            }
        } else {
            GameController. Controller (). DataManager. SaveCentralTimer ();
            GameController. Controller (). DataManager. SaveChestData ();
            GameController. Controller (). GoToHomeScene ();

        }
    }

    private void GameChestOpening () {
        Debug. Log ("game chest");
    }
    public void TimeChestButtonClicked () {
        Debug. Log ("Ready to open");
        // Null marks the time-chest path so that ChestOpeningDone goes home instead of freeing a
        // slot.
        openingChestSlot = null;
        selectedCommonChest = GameController.Controller().DataManager.ChestFactory.GetTimeChest();
        // The time chest always plays the silver opening.
        chestOpening. ActivateSilver (this);

    }
    public void Finish () {
        ChestOpeningDone ();
    }
    /// <summary>
    /// Scans from index 0 and uses the first FREE slot. Clearing IsWonCurrentGame stops
    /// ChestOpeningDone from offering the winner chest again until another win sets it. The player
    /// data is then saved locally and to the server.
    /// </summary>
    public void SetChestToSlot (ChestBase chestBase) {
        for (int i = 0; i < chestSlotList.Count; i++) {
            if (chestSlotList[i]. GetSlotState () == SlotState.FREE) {
                Debug. Log ("its under if");
                chestSlotList[i]. SetController (this);
                Debug. Log (chestFactory. GetMatchWinningChest (). ChestType);
                chestSlotList[i]. StartTimer (chestBase, i);
                emptyChestSlot = i;
                isSlotsareBsy = false;
                GameController. Controller (). DataManager. GetMiscGameData.IsWonCurrentGame = false;
                GameController. Controller (). DataManager. SaveMiscData ();
                GameController. Controller (). DataManager. ServerGamePlayerDataSave ();
                break;
            } else {
                // Each non-free slot seen before a free one sets the busy flag. Finding a free
                // slot resets it to false, so the flag stays true only when no slot is free. With
                // an empty list the loop never runs and the flag keeps its last value.
                isSlotsareBsy = true;
                emptyChestSlot = 5;
                Debug. Log ("BSY Slot");
            }

        }
        if(isSlotsareBsy){
            bsySlotPanel.gameObject.SetActive(true);
            bsySlotNotificationPopUp.SetTrigger("Entry");
        }
    }

    /// <summary>
    /// The chest offered depends on the player's current winning streak.
    /// </summary>
    public void ActivateWinnerChest () {
        ChestBase chestBase = GameController. Controller (). DataManager. GamePlayer. WinningStreak. GetChestBasedOnWinningStreak ();
        chestGainPopUp. SetPopUp (chestBase, this);

    }
}
