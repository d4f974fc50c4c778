/*
 * Serves sprites assigned in the Inspector by mapping game keys to positions in matching sprite
 * arrays. The keys are pack names, chest types, league levels, fragment types, country names,
 * chest currency types, VIP states and purchase items. The lookups are built in Start, so a getter
 * called before this component's Start has run finds its dictionary null and throws. Each getter
 * indexes its array directly: an unlisted key throws KeyNotFoundException, and an array shorter
 * than the mapped index throws IndexOutOfRangeException. Other scripts reach the instance through
 * the static Controller accessor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake and returned by Controller; it stays null until some
    /// instance's Awake has run.
    /// </summary>
    static SpriteManager spriteManager;


    public Sprite coin;
    public Sprite pechanium;
    /// <summary>
    /// Each array must be ordered to match the indices Start assigns to its keys. For example,
    /// chestSpriteList needs five entries, with BRONZE at 0 through BLANK at 4.
    /// </summary>
    public Sprite[] countrySpriteList;
    public Sprite[] coinSpriteList;
    public Sprite[] chestSpriteList;
    public Sprite[] pechaSpriteList;

    public Sprite[] leagueSpriteList;
    public Sprite[] chestRewardList;

    public Sprite[] fragmentSpriteList;

    public Sprite[] leagueBannerSpriteList;

    [Space(5f)]
    public Sprite[] userBadgeSpriteList;
    public Sprite[] userBannerSpriteList;
    public Sprite[] userIAPItemSpriteList;

    /// <summary>
    /// Key-to-index maps built in Start. Each key's value is the position of its sprite in the
    /// array of the same kind.
    /// </summary>
    Dictionary<IAPPurchaseItems, int> userIAPDictionary;
    Dictionary<VIPState, int> userBadgeDictionary;
    Dictionary<VIPState, int> userBannerDictionary;
    Dictionary<string, int> countryFlagDictionaryList;
    Dictionary<string, int> coinDictionaryList;
    Dictionary<string, int> pechaDictionaryList;
    Dictionary<ChestType, int> chestDictionaryList;
    Dictionary<LeagueLevel, int> leagueDictionaryList;
    Dictionary<FragmentType, int> fragmentDictionaryList;
    Dictionary<ChestCurrencyType, int> chestCurrencyDicList;
    Dictionary<LeagueLevel, int> leagueBannerDictionaryList;

    public Sprite fbDefaultPicture;
    public Sprite onlineSprite;
    public Sprite offlineSprite;
    public Sprite takaIcon;


    public Sprite GetFBDefaultPicture()
    {
        return fbDefaultPicture;
    }


    public Sprite GetSingleCoinSprite()
    {
        return coin;
    }

    public Sprite GetSinglePechaniumSprite()
    {
        return pechanium;
    }




    public static SpriteManager Controller()
    {
        return spriteManager;
    }


    /// <summary>
    /// A second SpriteManager leaves the first one registered.
    /// </summary>
    private void Awake()
    {
        if (spriteManager == null)
        { 
            spriteManager = this;
        }
    }






    // Start is called before the first frame update
    void Start()
    {
        // Index 4 belongs to the Mini pack, so coinSpriteList needs at least five sprites in this
        // order.
        coinDictionaryList = new Dictionary<string, int>();
        coinDictionaryList.Add("Small Coin Pack", 0);
        coinDictionaryList.Add("Medium Coin Pack", 1);
        coinDictionaryList.Add("Large Coin Pack", 2);
        coinDictionaryList.Add("Mega Coin Pack", 3);
        coinDictionaryList.Add("Mini Coin Pack", 4);


        chestDictionaryList = new Dictionary<ChestType, int>();
        chestDictionaryList.Add(ChestType.BRONZE, 0);
        chestDictionaryList.Add(ChestType.SILVER, 1);
        chestDictionaryList.Add(ChestType.GOLD, 2);
        chestDictionaryList.Add(ChestType.PLATINUM, 3);
        chestDictionaryList.Add(ChestType.BLANK, 4);


        // Mini RP Pack maps to 0, the same index as Small RP Pack, so both show the first sprite
        // in pechaSpriteList and the array needs only four entries.
        pechaDictionaryList = new Dictionary<string, int>();
        pechaDictionaryList.Add("Small RP Pack", 0);
        pechaDictionaryList.Add("Medium RP Pack", 1);
        pechaDictionaryList.Add("Large RP Pack", 2);
        pechaDictionaryList.Add("Mega RP Pack", 3);
        pechaDictionaryList.Add("Mini RP Pack", 0);

        // League badges and league banners use the same order, BRONZE at 0 up to DIAMOND at 4, so
        // both arrays must list the leagues in that order.
        leagueDictionaryList = new Dictionary<LeagueLevel, int>();
        leagueDictionaryList.Add(LeagueLevel.BRONZE_LEAGUE, 0);
        leagueDictionaryList.Add(LeagueLevel.SILVER_LEAGUE, 1);
        leagueDictionaryList.Add(LeagueLevel.GOLD_LEAGUE, 2);
        leagueDictionaryList.Add(LeagueLevel.PLATINUM_LEAGUE, 3);
        leagueDictionaryList.Add(LeagueLevel.DIAMOND_LEAGUE, 4);

        fragmentDictionaryList = new Dictionary<FragmentType, int>();
        fragmentDictionaryList.Add(FragmentType.ARMOUR, 0);
        fragmentDictionaryList.Add(FragmentType.BAT, 1);
        fragmentDictionaryList.Add(FragmentType.DRESS, 2);
        fragmentDictionaryList.Add(FragmentType.HAIR, 3);
        fragmentDictionaryList.Add(FragmentType.SHOE, 4);

        // Only these two country names resolve. Any other string, including a different letter
        // case, throws KeyNotFoundException in GetCountryFlag.
        countryFlagDictionaryList = new Dictionary<string, int>();
        countryFlagDictionaryList.Add("BANGLADESH", 0);
        countryFlagDictionaryList.Add("INDIA", 1);

        chestCurrencyDicList = new Dictionary<ChestCurrencyType, int>();
        chestCurrencyDicList.Add(ChestCurrencyType.COIN, 0);
        chestCurrencyDicList.Add(ChestCurrencyType.ENERGY, 1);
        chestCurrencyDicList.Add(ChestCurrencyType.FRAGMENT, 2);
        chestCurrencyDicList.Add(ChestCurrencyType.PECHANIUM, 3);


        leagueBannerDictionaryList = new Dictionary<LeagueLevel, int>();
        leagueBannerDictionaryList.Add(LeagueLevel.BRONZE_LEAGUE, 0);
        leagueBannerDictionaryList.Add(LeagueLevel.SILVER_LEAGUE, 1);
        leagueBannerDictionaryList.Add(LeagueLevel.GOLD_LEAGUE, 2);
        leagueBannerDictionaryList.Add(LeagueLevel.PLATINUM_LEAGUE, 3);
        leagueBannerDictionaryList.Add(LeagueLevel.DIAMOND_LEAGUE, 4);


        // Badges and banners share the VIP order NORMAL 0, PRO 1, ELITE 2.
        userBadgeDictionary = new Dictionary<VIPState, int>();
        userBadgeDictionary.Add(VIPState.NORMAL, 0);
        userBadgeDictionary.Add(VIPState.PRO, 1);
        userBadgeDictionary.Add(VIPState.ELITE, 2);

        
        userBannerDictionary = new Dictionary<VIPState, int>();
        userBannerDictionary.Add(VIPState.NORMAL, 0);
        userBannerDictionary.Add(VIPState.PRO, 1);
        userBannerDictionary.Add(VIPState.ELITE, 2);

        userIAPDictionary = new Dictionary<IAPPurchaseItems, int>();
        userIAPDictionary.Add(IAPPurchaseItems.CHEST_UNLOCK, 0);
        userIAPDictionary.Add(IAPPurchaseItems.COIN, 1);
        userIAPDictionary.Add(IAPPurchaseItems.VELROLOR_CHEST, 2);
        userIAPDictionary.Add(IAPPurchaseItems.VELROLOR_DATA, 3);
        userIAPDictionary.Add(IAPPurchaseItems.VELROLOR_POINT, 4);
    }

    /// <summary>
    /// For example, IAPPurchaseItems.COIN maps to 1 and returns the second sprite in
    /// userIAPItemSpriteList.
    /// </summary>
    public Sprite GetIAPSprite(IAPPurchaseItems items)
    {
        return userIAPItemSpriteList[userIAPDictionary[items]];
    }

    public Sprite GetUserBadge(VIPState vipState)
    {
        return userBadgeSpriteList[userBadgeDictionary[vipState]];
    }

    public Sprite GetUserBanner(VIPState vipState)
    {
        return userBannerSpriteList[userBannerDictionary[vipState]];
    }

    public Sprite GetLeagueBannerFromList(LeagueLevel leagueLevel)
    {
        return leagueBannerSpriteList[leagueBannerDictionaryList[leagueLevel]];
    }

    public Sprite GetChestRewardFromList(ChestCurrencyType chestCurrencyType)
    {
        return chestRewardList[chestCurrencyDicList[chestCurrencyType]];
    }

    public Sprite GetCountryFlag(string countryName)
    {
        return countrySpriteList[countryFlagDictionaryList[countryName]];
    }

    public Sprite GetCoinSpriteFromList(string coinNameKey)
    {
        return coinSpriteList[coinDictionaryList[coinNameKey]];
    }

    public Sprite GetChestSpriteFromList(ChestType chestTypeKey)
    {
        return chestSpriteList[chestDictionaryList[chestTypeKey]];
    }

    public Sprite GetPechaSpriteFromList(string pechaNameKey)
    {
        return pechaSpriteList[pechaDictionaryList[pechaNameKey]];
    }

    public Sprite GetLeagueBadge(LeagueLevel leagueName)
    {
        return leagueSpriteList[leagueDictionaryList[leagueName]];
    }

    public Sprite GetFragmentFromList(FragmentType fragmentType)
    {
        return fragmentSpriteList[fragmentDictionaryList[fragmentType]];
    }
}
