/*
 * Bundles everything the game keeps about one player: identity (id, display name, avatar index),
 * the Inventory of currencies and energy, trophy count, streak, match statistics, fragment
 * currency, equipped items, entry fee, league, MMR value, bought items and unlocked stage numbers.
 * The constructor is the only place that fills in defaults. Every other member is a plain property
 * that reads or replaces a field, so the sub-objects it returns are shared with any code that
 * changes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GamePlayer
{
    string gamesparkId;
    string name;
    int avatarIndex;
    Inventory inventroy;
    Trophy trophy;
    WinningStreak winningStreak;
    PlayerStats playerStats;
    FragmentCurrencyData fragmentCurrencyData;
    PlayerEquipedSetup playerEquipedSetup;
    EntryFee entryFee;
    League league;
    int MMR;
    List<SlotItemName> itemBoughtList;
    string phoneNumber;
    bool isRegistered;
    List<int> unlockedStage;
    bool isPlayerEnterToTournament;
    string enteredTournamentID;

    /// <summary>
    /// Builds a new player with fresh component objects and default values. MMR starts at 500, the
    /// equipped head is SlotItemName.defaultHair with no armour, and bought items and unlocked
    /// stages start as empty lists. The phone number, registration flag and tournament fields keep
    /// their type defaults of null and false.
    /// </summary>
    public GamePlayer(string sparkId,string name,int avatarIndex)
    {
        gamesparkId = sparkId;
        this.name = name;
        this.inventroy = new Inventory();
        this.avatarIndex = avatarIndex;
        this.trophy = new Trophy();
        this.winningStreak = new WinningStreak();
        this.playerStats = new PlayerStats();
        this.fragmentCurrencyData = new FragmentCurrencyData();
        this.playerEquipedSetup = new PlayerEquipedSetup();
        this.playerEquipedSetup.head = SlotItemName.defaultHair;
        this.playerEquipedSetup.hasArmour = false;
        this.entryFee = new EntryFee();
        this.league = new League();
        this.MMR = 500;
        this.itemBoughtList = new List<SlotItemName>();

        this.unlockedStage = new List<int>();
    }

    public string EnteredTournamentID { get => enteredTournamentID; set => enteredTournamentID = value; }
    public bool IsPlayerEnterToTournament { get => isPlayerEnterToTournament; set => isPlayerEnterToTournament = value; }
    public List<int>  UnlockedStage { get => unlockedStage; set => unlockedStage = value; }
    public string PhoneNumber { get => phoneNumber; set => phoneNumber = value; }
    public bool IsRegistered { get => isRegistered; set => isRegistered = value; }
    public List<SlotItemName> ItemBoughtList { get => itemBoughtList; set => itemBoughtList = value; }
    public League League { get => league; set => league = value; }
    /// <summary>
    /// Read-only, so the EntryFee object created in the constructor can be changed through its own
    /// members but cannot be swapped for another through this property.
    /// </summary>
    public EntryFee EntryFee => entryFee;
    public PlayerEquipedSetup PlayerEquipedSetup { get => playerEquipedSetup; set => playerEquipedSetup = value; }
    public FragmentCurrencyData FragmentCurrencyData { get => fragmentCurrencyData; set => fragmentCurrencyData = value; }
    public PlayerStats PlayerStats { get => playerStats; set => playerStats = value; }
    public Trophy Trophy { get => trophy; set => trophy = value; }
    public WinningStreak WinningStreak { get => winningStreak; set => winningStreak = value; }
    public string GamesparkId { get => gamesparkId; set => gamesparkId = value; }
    public string Name { get => name; set => name = value; }
    public int AvatarIndex { get => avatarIndex; set => avatarIndex = value; }
    public Inventory Inventroy { get => inventroy; set => inventroy = value; }
    /// <summary>
    /// Despite the Get prefix, this both reads and writes the MMR field; a new player reads 500
    /// here.
    /// </summary>
    public int GetMMR { get => MMR; set => MMR = value; }
}
