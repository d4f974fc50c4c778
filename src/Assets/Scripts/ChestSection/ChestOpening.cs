/*
 * Maps each chest tier to its own ChestOpeningBase animation. Every Activate method logs the tier
 * to analytics, then starts the idle opening with the given callback and a chest fetched from the
 * factory for that tier, not a chest passed in by the caller.
 */
using System. Collections;
using System. Collections. Generic;
using TMPro;
using UnityEngine;
using UnityEngine. UI;
using UnityEngine. Analytics;

public class ChestOpening : MonoBehaviour {

    public ChestOpeningBase platinumChestOpening;
    public ChestOpeningBase silverChestOpening;
    public ChestOpeningBase goldChestOpening;
    public ChestOpeningBase bronzeChestzOpening;
    private ChestFactory chestFactory;
    /// <summary>
    /// The factory is cached here, so the Activate methods depend on Awake having run first.
    /// </summary>
    void Awake () {
        chestFactory = GameController. Controller (). DataManager. ChestFactory;
    }
    public void ActivatePlatinum (IChestExploison exploison) {
        AnalyticsManager. Controller (). ChestAnalysis (ChestType.PLATINUM.ToString ());
        platinumChestOpening. ActivateOpeningIdle (exploison, chestFactory. GetPlatinumChest ());
    }

    public void ActivateSilver (IChestExploison exploison) {
        AnalyticsManager. Controller (). ChestAnalysis (ChestType.SILVER.ToString ());
        silverChestOpening. ActivateOpeningIdle (exploison, chestFactory. GetSilverChest ());
    }

    public void ActivateGold (IChestExploison exploison) {
        AnalyticsManager. Controller (). ChestAnalysis (ChestType.GOLD.ToString ());
        goldChestOpening. ActivateOpeningIdle (exploison, chestFactory. GetGoldChest ());
    }

    public void ActivateBronze (IChestExploison exploison) {
        AnalyticsManager. Controller (). ChestAnalysis (ChestType.BRONZE.ToString ());
        bronzeChestzOpening. ActivateOpeningIdle (exploison, chestFactory. GetBronzeChest ());
    }

}
