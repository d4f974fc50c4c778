// The scene table's map and match-flow scenes: the world map with its countries, zones and areas, matchmaking,
// the toss and the loading scene.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        // The world map: Bangladesh's zones (only Sylhet's area has a controller that initialises it), India's west
        // zone with its three areas, and the Dhaka division map with its six areas.
        static void MapSelection()
        {
            Hud();
            new GameObject("UniversalNotification", typeof(UniversalNotification));
            WorldmapController world = new GameObject("WorldmapController", typeof(WorldmapController)).GetComponent<WorldmapController>();
            world.worldPanel = Child("worldPanel", world.gameObject, typeof(Animator));
            world.worldPanelAnim = world.worldPanel.GetComponent<Animator>();
            world.bangladesh = Child("bangladesh", world.worldPanel, typeof(Bangladesh)).GetComponent<Bangladesh>();
            world.india = Child("india", world.worldPanel, typeof(India)).GetComponent<India>();

            // A country's paper and its zones' papers end in clip events on the country's own animator; a zone's button
            // puts the country's spotlight over it.
            BangladeshMapSelection bangladesh = Panel("bangladeshMapSelection", world.gameObject).AddComponent<BangladeshMapSelection>();
            bangladesh.paperPanelAnim = bangladesh.gameObject.AddComponent<Animator>();
            bangladesh.paperPanelAnim.AddEvent("exit", "CountryPaperShowDone");
            bangladesh.paperPanelAnim.AddEvent("exit", "ZonePaperShowDone");
            bangladesh.countryHolder = Child("countryHolder", bangladesh.gameObject);
            ShadowController bangladeshShadow = Shadow("bangladeshShadow", bangladesh.gameObject);
            bangladesh.dhakaZone = Zone<DhakaZone>("dhakaZone", bangladesh, bangladeshShadow);
            bangladesh.rangpurZone = Zone<RangpurZone>("rangpurZone", bangladesh, bangladeshShadow);
            bangladesh.chitagongZone = Zone<ChittagongZone>("chitagongZone", bangladesh, bangladeshShadow);
            bangladesh.shyletZone = Zone<ShyletZone>("shyletZone", bangladesh, bangladeshShadow);
            bangladesh.rajshahiZone = Zone<RajshahiZone>("rajshahiZone", bangladesh, bangladeshShadow);
            bangladesh.khulnaZone = Zone<KhulnaZone>("khulnaZone", bangladesh, bangladeshShadow);
            bangladesh.barishalZone = Zone<BarishalZone>("barishalZone", bangladesh, bangladeshShadow);
            bangladesh.mymenshingZone = Zone<MymenshingZone>("mymenshingZone", bangladesh, bangladeshShadow);
            world.bangladeshMapSelection = bangladesh;

            IndiaMapSelectionController india = Panel("indiaMapSelection", world.gameObject).AddComponent<IndiaMapSelectionController>();
            india.paperPanelAnim = india.gameObject.AddComponent<Animator>();
            india.paperPanelAnim.AddEvent("exit", "CountryPaperShowDone");
            india.paperPanelAnim.AddEvent("exit", "ZonePaperShowDone");
            india.countryHolder = Child("countryHolder", india.gameObject);
            ShadowController indiaShadow = Shadow("indiaShadow", india.gameObject);
            india.westZone = Zone<WestZone>("westZone", india, indiaShadow);
            world.indiaMapSelection = india;

            // Sylhet's area: its enter and back reach the scene change and the country map as the scene's listeners did;
            // the zone paper's entry clip ends in the area's ActivateThisObject.
            SceneChange sceneChange = new GameObject("SceneChange", typeof(SceneChange)).GetComponent<SceneChange>();
            sceneChange.superStackBuy = SuperShot(sceneChange.gameObject);
            ShyletController shylet = Child("shyletController", bangladesh.shyletZone.paperPanel, typeof(ShyletController)).GetComponent<ShyletController>();
            ShadowController shyletShadow = Shadow("shyletShadow", shylet.gameObject);
            shylet.amjadClock = Area<AmjadAliClock>("amjadClock", shylet.gameObject, shyletShadow, shylet);
            shylet.OnSceneChangeEvent = new SceneChangingEvent();
            shylet.OnSceneChangeEvent.AddListener(sceneChange.ChangeScene);
            shylet.OnBackFromAreaEvent = new UnityEngine.Events.UnityEvent();
            shylet.OnBackFromAreaEvent.AddListener(bangladesh.BackFromAreaInvokeCall);
            bangladesh.shyletZone.paperPanelAnim = shylet.gameObject.AddComponent<Animator>();
            bangladesh.shyletZone.paperPanelAnim.AddEvent("entry", "ActivateThisObject");

            // India's west zone: its three areas, joined as Sylhet's. India's back from the area hides the zone's paper, so
            // the areas stand beside it, shown when India's spotlight (the west zone's only) is entered.
            IndiaWestAreaController west = Hidden<IndiaWestAreaController>("indiaWestAreaController", india.gameObject);
            ShadowController westShadow = Shadow("westShadow", west.gameObject);
            west.amerFort = Area<AmerFort>("amerFort", west.gameObject, westShadow, west);
            west.somnathTemple = Area<SomnathTemple>("somnathTemple", west.gameObject, westShadow, west);
            west.gatewayIndia = Area<GateOfIndia>("gatewayIndia", west.gameObject, westShadow, west);
            west.OnSceneChangeEvent = new SceneChangingEvent();
            west.OnSceneChangeEvent.AddListener(sceneChange.ChangeScene);
            west.OnBackFromAreaEvent = new UnityEngine.Events.UnityEvent();
            west.OnBackFromAreaEvent.AddListener(india.BackFromAreaInvokeCall);
            indiaShadow.enterButton.onClick.AddListener(west.ActivateThisObject);

            BuyStagePanelController buy = new GameObject("BuyStagePanelController", typeof(BuyStagePanelController)).GetComponent<BuyStagePanelController>();
            buy.buyPanel = Panel("buyPanel", buy.gameObject);
            buy.BuyButton = Child("BuyButton", buy.buyPanel, typeof(Button)).GetComponent<Button>();
            buy.closeButton = Child("closeButton", buy.buyPanel, typeof(Button)).GetComponent<Button>();
            buy.stageNameText = Child("stageNameText", buy.buyPanel, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            buy.stageCost = Child("stageCost", buy.buyPanel, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            buy.stageSprites = Sprites(12);

            DhakaDivision(world);
        }

        // The Dhaka division map: the city's spotlight and enter button, then six areas that share that enter button.
        static void DhakaDivision(WorldmapController world)
        {
            MapSelectionController map = new GameObject("MapSelectionController", typeof(MapSelectionController)).GetComponent<MapSelectionController>();
            map.worldMapController = world;
            map.bangladeshMainPanel = Child("bangladeshMainPanel", map.gameObject);
            map.bangladeshPanel = Child("bangladeshPanel", map.bangladeshMainPanel, typeof(Animator));
            map.dhakaCityButton = Child("dhakaCityButton", map.bangladeshPanel, typeof(Button)).GetComponent<Button>();
            map.dhakaCityEnterButton = Child("dhakaCityEnterButton", map.gameObject, typeof(Button)).GetComponent<Button>();
            map.dhakaDivisionPanel = Panel("dhakaDivisionPanel", map.bangladeshMainPanel);
            map.dhakaDivisionAnim = map.dhakaDivisionPanel.AddComponent<Animator>();
            DhakaDivisionController division = map.dhakaDivisionPanel.AddComponent<DhakaDivisionController>();
            map.dhakaDivisionController = division;
            division.controller = map;
            division.enterButton = map.dhakaCityEnterButton;
            division.divisionAreaList = new List<DivisionAreaItem>();
            Button lead = Child("leadButton", map.gameObject, typeof(Button)).GetComponent<Button>();
            foreach (string code in new[] { "MOTIJHEEL", "MIRPUR", "GULSHAN", "BASHUNDHARA", "OLDDHAKA", "VINNOJOGOT" })
            {
                DivisionAreaItem item = Child(code, map.dhakaDivisionPanel, typeof(DivisionAreaItem)).GetComponent<DivisionAreaItem>();
                item.areaCode = code;
                item.areaButton = Child("areaButton", item.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
                item.enterAreaButton = map.dhakaCityEnterButton;
                item.leadButton = lead;
                division.divisionAreaList.Add(item);
            }
        }

        // Matchmaking: the find and cancel buttons, the animated panels, and the nine player models on each side
        // (the holders' last child is not a model).
        static void MatchMaking()
        {
            Hud();
            NewMatchMakingController mm = new GameObject("NewMatchMakingController", typeof(NewMatchMakingController)).GetComponent<NewMatchMakingController>();
            mm.findButton = Panel("findButton", mm.gameObject).AddComponent<Button>();
            mm.findButton.gameObject.AddComponent<Animator>();
            mm.cancelSearchButton = Panel("cancelSearchButton", mm.gameObject).AddComponent<Button>();
            mm.MMHud = Panel("MMHud", mm.gameObject);
            mm.MMHud.AddComponent<Animator>();
            mm.opponentBack = Child("opponentBack", mm.gameObject, typeof(Animator));
            mm.energyPanelAnim = Hidden<Animator>("energyPanelAnim", mm.gameObject);
            mm.battleFeeAnim = Hidden<Animator>("battleFeeAnim", mm.gameObject);
            mm.playerAvatar = Avatar("playerAvatar", mm.gameObject);
            mm.opponentAvatar = Avatar("opponentAvatar", mm.gameObject);
            mm.playerCoin = Child("playerCoin", mm.gameObject, typeof(CoinParticle)).GetComponent<CoinParticle>();
            mm.oppCoin = Child("oppCoin", mm.gameObject, typeof(CoinParticle)).GetComponent<CoinParticle>();
            mm.playerTotalCoin = Child("playerTotalCoin", mm.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            mm.arenaName = Child("arenaName", mm.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            mm.energyText = Child("energyText", mm.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            mm.coinTextEffect = Child("coinTextEffect", mm.gameObject, typeof(TextMeshProUGUI), typeof(Animator), typeof(TextEffect)).GetComponent<TextEffect>();
            mm.playerCharactersHolder = Characters("playerCharactersHolder", mm.gameObject);
            mm.oppCharacterHolder = Characters("oppCharacterHolder", mm.gameObject);
            mm.opsPanel = Child("opsPanel", mm.gameObject, typeof(OpsPanel)).GetComponent<OpsPanel>();
            mm.opsPanel.holder = Panel("holder", mm.opsPanel.gameObject);
            mm.opsPanel.backGround = Child("backGround", mm.opsPanel.gameObject, typeof(Image)).GetComponent<Image>();
            mm.superShotBuy = SuperShot(mm.gameObject);
            mm.gotEnergyPanel = Panel("gotEnergyPanel", mm.gameObject);
            mm.claimRewardButton = Child("claimRewardButton", mm.gotEnergyPanel, typeof(Button)).GetComponent<Button>();
        }

        static MatchmakingAvaterInfo Avatar(string name, GameObject parent)
        {
            MatchmakingAvaterInfo avatar = Child(name, parent, typeof(MatchmakingAvaterInfo)).GetComponent<MatchmakingAvaterInfo>();
            avatar.playerName = Child("playerName", avatar.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            avatar.avatarImage = Child("avatarImage", avatar.gameObject, typeof(Image)).GetComponent<Image>();
            return avatar;
        }

        // The toss, then the loading scene that starts the match.
        static void Toss()
        {
            new GameObject("TossController", typeof(TossController));
        }

        static void Loading()
        {
            new GameObject("LoadingController", typeof(LoadingController));
        }

        // A zone of a country: its button on the country map, which puts the country's spotlight over it, and its paper
        // panel that the country shows instead.
        static T Zone<T>(string name, CountrySelectionBase country, ShadowController shadow) where T : ZoneBase
        {
            T zone = Child(name, country.countryHolder, typeof(T)).GetComponent<T>();
            zone.zoneButton = Child("zoneButton", zone.gameObject, typeof(Button)).GetComponent<Button>();
            zone.zoneButton.onClick.AddListener(() => shadow.SetUserController((IShadowUser)country, name));
            zone.paperPanel = Panel(name + "Paper", country.gameObject);
            return zone;
        }

        // An area of a zone: its button puts the zone's spotlight over it, entered by the zone's area controller.
        static T Area<T>(string name, GameObject parent, ShadowController shadow, IShadowUser user) where T : AreaBase
        {
            T area = Child(name, parent, typeof(T)).GetComponent<T>();
            area.areaButton = Child("areaButton", area.gameObject, typeof(Button)).GetComponent<Button>();
            area.areaButton.onClick.AddListener(() => shadow.SetUserController(user, name));
            area.lockIcon = Child("lockIcon", area.gameObject);
            return area;
        }

        // A spotlight over a map, hidden until a zone or area is chosen, with its enter and cancel buttons on it.
        static ShadowController Shadow(string name, GameObject parent)
        {
            ShadowController shadow = Child(name, parent, typeof(ShadowController)).GetComponent<ShadowController>();
            shadow.spotLightHolder = Panel("spotLightHolder", shadow.gameObject);
            shadow.enterButton = Child("enterButton", shadow.spotLightHolder, typeof(Button)).GetComponent<Button>();
            shadow.cancelButton = Child("cancelButton", shadow.spotLightHolder, typeof(Button)).GetComponent<Button>();
            return shadow;
        }

        static SuperShotBuy SuperShot(GameObject parent)
        {
            SuperShotBuy superShot = Child("superShotBuy", parent, typeof(SuperShotBuy)).GetComponent<SuperShotBuy>();
            superShot.holder = Panel("holder", superShot.gameObject);
            superShot.buyButton = Child("buyButton", superShot.holder, typeof(Button)).GetComponent<Button>();
            return superShot;
        }
    }
}
