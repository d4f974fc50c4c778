/*
 * Shows a purchase panel for a map stage, priced from how many stages are already unlocked, and on
 * confirm spends coins, records the purchase, saves and closes. BuyStageFunction pushes the panel
 * onto both the device back-button stack and the HUD back stack, and ClosePanel pops both, so each
 * opening must be matched by exactly one close path: buy, failed buy, close button or either back
 * press. The stage name is also the key into the icon table built in Start, so names passed in
 * must match those keys exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class BuyStagePanelController : MonoBehaviour,IBackButtonSubscriber,IHUDBackUser
{
    public Button BuyButton;
    public Button closeButton;
    public TextMeshProUGUI stageNameText;
    public TextMeshProUGUI stageCost;
    public GameObject buyPanel;
    public Image stageIcon;
    Dictionary<string,Sprite> stageIcons;
    public Sprite[] stageSprites;
    /// <summary>
    /// Price floor; a term that grows with the square of the unlocked count is added on top.
    /// </summary>
    int stageBasePrice = 10000;

#region  InitiateControllers
    GameController gameController;
    IAudioController audioController;
#endregion
    void Start()
    {
        gameController = GameController.Controller();
        audioController = AudioController.GetAudioController();
        closeButton.onClick.AddListener(() =>{
            ClosePanel();
        });
        InitStageIcons();
    }
   

    public void BuyStageFunction(string stageName,AreaBase stageScript)
    {
       

        BackButtonController.backController.AddSubscriber(this);
        HUD.Controller().PushBackSubscriber(this);
        int currentStageNum = gameController.DataManager.GetMiscGameData.GetUnlockedStageNumber();

        // With 3 stages unlocked: 10000 + 3*3*1000 = 19000; with 0 unlocked the price is exactly
        // 10000.
        int price = stageBasePrice + (int)((Mathf.Pow(currentStageNum,2) * 1000));

        stageCost.text = price.ToString();
        stageNameText.text = stageName;
        // Throws KeyNotFoundException unless stageName is one of the twelve keys added in
        // InitStageIcons, which must already have run in Start.
        stageIcon.sprite = stageIcons[stageName];

        // Clearing first stops an earlier stage's handler from also firing on the next tap.
        BuyButton.onClick.RemoveAllListeners();

        // The lambda captures price and stageName from this call, so the coins charged are the
        // price shown when the panel opened.
        BuyButton.onClick.AddListener(()=>{
            
            Debug.Log("currentBalance: "+ gameController.DataManager.GamePlayer.Inventroy.Coin + " /Price: " + price);
            if(gameController.DataManager.GamePlayer.Inventroy.Coin >= price)
            {
                audioController.PlayCommonSound(CommonSounds.ButtonTap);
                Debug.Log("in stage buy!");
                gameController.DataManager.GamePlayer.Inventroy.DeductCoin(price);
                HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.DECREASE);
                gameController.DataManager.GetMiscGameData.BuyStage(stageName);
                AnalyticsManager.Controller().MapAreaName(stageName);
                // Read after BuyStage, unlike currentStageNum, which was read when the panel
                // opened.
                if(GameController.Controller().DataManager.GetMiscGameData.GetUnlockedStageNumber() == 1)
                {
                    AnalyticsManager.Controller().FirstMapName(stageName);
                }
                
                stageScript.LockStateCheck();
                if(!Application.isEditor)
                {
                    ToastMessageScript.Controller().showToastOnUiThread("Stage Unlocked");
                }
                
                GameController.Controller().DataManager.SaveMiscData();
                gameController.DataManager.SaveData();
            }
            else
            {
                audioController.PlayCommonSound(CommonSounds.Notification);
                Debug.Log("not enough resource!"); 
                if(!Application.isEditor)
                {
                    ToastMessageScript.Controller().showToastOnUiThread("Not enough Resources");
                }
                
            }
            // Sits outside both branches, so any buy attempt closes the panel and pops both back
            // stacks.
            ClosePanel();
        });    
    }
    public void BackPressed()
    {
        ClosePanel();
    }
    public void HudBackPressed()
    {
        ClosePanel();
    }

    /// <summary>
    /// Pops one entry from each back stack, so it assumes BuyStageFunction pushed onto both
    /// beforehand.
    /// </summary>
    private void ClosePanel()
    {
        audioController.PlayCommonSound(CommonSounds.BackButton);
        buyPanel.SetActive(false);
        BackButtonController.backController.PopBackButtonSubscriber();
        HUD.Controller().PopBackSubscriber();
    }

    /// <summary>
    /// The sprite order must follow these keys, from index 0 for MOTIJHEEL to index 11 for AMJAD
    /// CLOCK; with fewer than twelve sprites this throws IndexOutOfRangeException in Start.
    /// </summary>
    private void InitStageIcons()
    {
        stageIcons = new Dictionary<string, Sprite>();
        stageIcons.Add("MOTIJHEEL",stageSprites[0]);
        stageIcons.Add("MIRPUR",stageSprites[1]);
        stageIcons.Add("GULSHAN",stageSprites[2]);
        stageIcons.Add("BASHUNDHARA",stageSprites[3]);
        stageIcons.Add("OLDDHAKA",stageSprites[4]);
        stageIcons.Add("VINNOJOGOT",stageSprites[5]);
        stageIcons.Add("BARISHAL UNIVERSITY",stageSprites[6]);
        stageIcons.Add("CHITAGONG PORT",stageSprites[7]);
        stageIcons.Add("KHULNA MUSEUM",stageSprites[8]);
        stageIcons.Add("TRAINING INSTITUTE",stageSprites[9]);
        stageIcons.Add("RAJSHAHI UNIVERSITY",stageSprites[10]);
        stageIcons.Add("AMJAD CLOCK",stageSprites[11]);
    }
}
