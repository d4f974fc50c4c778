/*
 * Drives one chest slot through three states: FREE, UNLOCKING and READY. StartTimer registers a
 * countdown in the shared central timer under the key "ChestSlot" plus the slot number, adds a
 * notification and saves. Update then polls that countdown each frame and switches to READY when
 * it ends. SetSlotStatus restores a slot from saved data. A click opens the instant-unlock popup
 * while unlocking or asks the ChestController to open the chest once ready, so SetController must
 * run before a ready slot is clicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChestSlotItem : MonoBehaviour
{
    public Button slotButton;
    public Image chestImage;
    public TextMeshProUGUI timerText;
    public ChestPopUpController chestPopUpController;

    private ChestController controller;
    private ChestBase chestBase;
    private int key;
    private SlotState slotState = SlotState.FREE;
    /// <summary>
    /// Fetched in Awake, so SetSlotStatus or StartTimer can use it even when called before Start.
    /// </summary>
    private CoreData.ICentralTimer centralTimer;
    private CoreData.ITimerSubscriber timerSubscriber;

    /// <summary>
    /// One key serves both the timer entry and the notification; key 2 gives "ChestSlot2", so two
    /// slots with the same key share one timer.
    /// </summary>
    private string SlotKey { get { return "ChestSlot" + key; } }

    void Awake()
    {
        centralTimer = CoreData.CentralTimer.GetCentralTimer();
    }

    void Start()
    {
        slotButton.onClick.AddListener(() =>
        {
            SlotClicked();
        });
        UpdateSlotView();
    }

    void Update()
    {
        // A slot restored as READY, or one that has finished, has no subscriber, so this polling
        // is skipped.
        if (slotState == SlotState.UNLOCKING && timerSubscriber != null)
        {
            if (timerSubscriber.IsDone())
            {
                ChestReady();
            }
            else
            {
                // Redrawn every frame while counting down; UpdateSlotView leaves the text alone in
                // this state.
                timerText.text = centralTimer.GetHourMinuteFormat(SlotKey);
            }
        }
    }

    public void SetController(ChestController controller)
    {
        this.controller = controller;
    }

    public SlotState GetSlotState()
    {
        return slotState;
    }

    public void SetSlotStatus(SaveChest saveChest, int key)
    {
        this.key = key;
        this.chestBase = saveChest.chestBase;
        this.slotState = saveChest.chestSlotState;

        // A saved UNLOCKING slot picks up the live timer entry with the same key if one exists.
        if (slotState == SlotState.UNLOCKING)
        {
            if (centralTimer.HasExistingSubscriber(SlotKey))
            {
                timerSubscriber = centralTimer.GetSubscriber(SlotKey);
            }
            else
            {
                // With no timer entry left for the key, the slot is shown as READY; this change is
                // not written back here.
                slotState = SlotState.READY;
            }
        }
        UpdateSlotView();
    }

    public void StartTimer(ChestBase chestBase, int key)
    {
        this.chestBase = chestBase;
        this.key = key;
        slotState = SlotState.UNLOCKING;

        // Clears any older entry under this key before the new countdown is added.
        if (centralTimer.HasExistingSubscriber(SlotKey))
        {
            centralTimer.RemoveSubscriber(SlotKey);
        }
        // The end time is now plus UnlockTime seconds; TimerSubscriber keeps it as an absolute
        // time.
        timerSubscriber = new CoreData.TimerSubscriber(SlotKey, chestBase.UnlockTime);
        centralTimer.AddSubscriber(timerSubscriber);

        NotifyStruct notifyStruct = new NotifyStruct();
        notifyStruct.timerKey = SlotKey;
        // Registers a notification keyed by the slot's timer key, labelled with the chest type
        // name.
        GameController.Controller().DataManager.NotificationDictionary.AddKey(notifyStruct, chestBase.ChestType.ToString());

        // SaveSlot also writes the central timer, so the new countdown is stored on disk together
        // with the slot.
        SaveSlot();
        UpdateSlotView();
    }

    /// <summary>
    /// Lets outside callers finish the unlock at once; it goes through the same path as a countdown
    /// that ends on its own.
    /// </summary>
    public void InstantProcessReady()
    {
        ChestReady();
    }

    /// <summary>
    /// Clears the timer entry, the in-memory chest and the saved record for this key, then shows
    /// the blank sprite.
    /// </summary>
    public void MakeSlotFree()
    {
        if (centralTimer.HasExistingSubscriber(SlotKey))
        {
            centralTimer.RemoveSubscriber(SlotKey);
        }
        timerSubscriber = null;
        chestBase = null;
        slotState = SlotState.FREE;
        GameController.Controller().DataManager.ChestSaveData.RemoveChestData(key);
        UpdateSlotView();
    }

    private void ChestReady()
    {
        // Dropping the reference stops the polling in Update; the entry in the central timer stays
        // until MakeSlotFree removes it.
        timerSubscriber = null;
        slotState = SlotState.READY;
        SaveSlot();
        UpdateSlotView();
    }

    private void SlotClicked()
    {
        // Clicks on a FREE slot do nothing.
        if (slotState == SlotState.UNLOCKING)
        {
            chestPopUpController.InstantState(this, chestBase, timerSubscriber, SlotKey);
        }
        else if (slotState == SlotState.READY)
        {
            controller.OpenCommonChest(chestBase, this);
        }
    }

    /// <summary>
    /// Each call rebuilds the slot record from the current fields and writes both the chest data
    /// and the central timer to disk.
    /// </summary>
    private void SaveSlot()
    {
        SaveChest saveChest = new SaveChest();
        saveChest.key = key;
        saveChest.chestBase = chestBase;
        saveChest.chestSlotState = slotState;
        GameController.Controller().DataManager.ChestSaveData.AddChestToSave(saveChest);
        GameController.Controller().DataManager.SaveChestData();
        GameController.Controller().DataManager.SaveCentralTimer();
    }

    /// <summary>
    /// Any state other than FREE needs a non-null chestBase for the sprite lookup.
    /// </summary>
    private void UpdateSlotView()
    {
        if (slotState == SlotState.FREE)
        {
            chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(ChestType.BLANK);
            timerText.text = string.Empty;
        }
        else
        {
            chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestBase.ChestType);
            // UNLOCKING keeps whatever timerText holds until Update writes the countdown.
            if (slotState == SlotState.READY)
            {
                timerText.text = "Open";
            }
        }
    }
}
