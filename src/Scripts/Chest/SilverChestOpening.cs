/*
 * Silver-chest variant of the opening popup. It reads the first HIGH reward as coins and the first
 * MEDIUM reward as pechanium, and shows those amounts in SetChest. It adds them to the player
 * inventory when opened, and on collect it refreshes the HUD and saves the player.
 */
using UnityEngine;

public partial class SilverChestOpening : ChestOpeningBase
{
    public override void CollectButtonClicked()
    {
        HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.INCREASE);
        GameController.Controller().DataManager.SaveGamePlayer();
    }

    public override void OpenButtonClicked()
    {
        // Both amounts come from index 0 of their lists, so the HIGH and MEDIUM lists must each
        // hold at least one entry.
        GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(chestBase.ChestRewardDictionary[PercentageType.HIGH][0].amount);
        GameController.Controller().DataManager.GamePlayer.Inventroy.AddPechanium(chestBase.ChestRewardDictionary[PercentageType.MEDIUM][0].amount);
    }

    public override void SetChest(ChestBase chestBase)
    {
        Debug.LogError(chestBase.Name);
        Debug.LogError(chestBase.ChestRewardDictionary[PercentageType.HIGH].Count + "   FFFFF   " + chestBase.ChestRewardDictionary[PercentageType.HIGH][0].amount);
        coinGo.SetAmount(chestBase.ChestRewardDictionary[PercentageType.HIGH][0].amount);
        pechanium.SetAmount(chestBase.ChestRewardDictionary[PercentageType.MEDIUM][0].amount);
    }
}
