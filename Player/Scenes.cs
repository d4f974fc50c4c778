// The scene table: for each scene the game loads (src/Code/Scenes.cs), the objects and components that scene
// holds, and the size of each list a job indexes. Unity's scene files hold this; art is not rebuilt. Whatever a
// scene does not set here, the engine's inspector wiring fills (stubs/UnityEngine/Inspector.cs).
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        // Unity's first scene: the persistent object that starts the game.
        public const string First = "Boot";

        /// <summary>
        /// Each scene name maps to the method that builds its objects. UserInfoScene is built
        /// inline as a single object that carries FetchUserInfo.
        /// </summary>
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
        {
            { First, Boot },
            { "SplashScreen", Splash },
            { "TitleScene", Title },
            { "PlayerCreationNew2", PlayerCreation },
            { "HomeScene", Home },
            { "MainMenu", MainMenu },
            { "SubscriptionScene", Subscription },
            { "GameShop", GameShop },
            { "BangladeshMapSelection", MapSelection },
            { "MatchMaking", MatchMaking },
            { "TossScene", Toss },
            { "LoadingScene", Loading },
            { "TournamentHomeGrand", TournamentHome },
            { "UserInfoScene", () => new GameObject("FetchUserInfo", typeof(FetchUserInfo)) },
            { "MatchEndScene", MatchEnd },
            { "FieldSetUpSinglePlayer", QuickMatch },
            { "FieldSetUp", FieldSetUp },
            { "FieldSetUpTutorial", FieldSetUpTutorial },
        };

        /// <summary>
        /// EngineLoop calls this for every scene load, through the builder that Runner.Boot sets;
        /// each build method only creates objects and sets their fields.
        /// </summary>
        public static void Build(string name)
        {
            // An unknown name logs an error and builds nothing.
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
        }

        /// <summary>
        /// Builds the objects the first scene starts with: the game controller with its managers,
        /// the audio controller and its sources, and the canvas holding the popups and shops.
        /// </summary>
        static void Boot()
        {
            // All these managers sit on one object, so any of them can reach the others with
            // GetComponent on it.
            GameObject go = new GameObject("GameController", typeof(GameController), typeof(DataManager), typeof(GamesparksManager),
                typeof(GamesparkDataExtraction), typeof(AnalyticsManager), typeof(InternetNetwork),
                typeof(BackButtonController), typeof(SpriteManager), typeof(FacebookManager), typeof(FirebaseManager),
                typeof(FirebaseAnalytics), typeof(AdController), typeof(VelrolorAPIController));
            DataManager data = go.GetComponent<DataManager>();
            // Each asset loads from Data/<name>.json beside the program; a missing file throws
            // from File.ReadAllText and stops the boot.
            data.questDataEasy = Asset<QuestData>("QuestDataEasy");
            data.questDataMedium = Asset<QuestData>("QuestDataMedium");
            data.questDataHard = Asset<QuestData>("QuestDataHard");
            data.botPlayerData = Asset<BotPlayerData>("BotPlayerData");
            ItemList items = Asset<ItemList>("ItemList");
            // Each entry is read, given the prefab that EngineLoop.Prefab returns for its item
            // name, and stored back at the same index.
            for (int i = 0; i < items.availableItemsList.Count; i++)
            {
                ItemListNameData item = items.availableItemsList[i];
                // The sandals are worn as a texture on the model's own shoes: no prefab.
                item.data.prefab = EngineLoop.Prefab(item.itemName.ToString());
                items.availableItemsList[i] = item;
            }
            // The list, now carrying its prefabs, is registered under its type in
            // EngineLoop.SharedAssets.
            EngineLoop.SharedAssets[typeof(ItemList)] = items;
            SpriteManager sprites = go.GetComponent<SpriteManager>();
            // The counts are the sizes of the lists the code indexes. Each sprite is a blank 2x2
            // texture named sprite0, sprite1 and so on.
            sprites.countrySpriteList = Sprites(2);
            sprites.coinSpriteList = Sprites(5);
            sprites.chestSpriteList = Sprites(5);
            sprites.pechaSpriteList = Sprites(4);
            sprites.leagueSpriteList = Sprites(5);
            sprites.chestRewardList = Sprites(4);
            sprites.fragmentSpriteList = Sprites(5);
            sprites.leagueBannerSpriteList = Sprites(5);
            sprites.userBadgeSpriteList = Sprites(3);
            sprites.userBannerSpriteList = Sprites(3);
            sprites.userIAPItemSpriteList = Sprites(5);

            GameObject audio = new GameObject("AudioController");
            // All five child sources exist before the AudioController component is added.
            foreach (string source in new[] { "backgroundMusic", "soundOne", "miniGameSounds", "commentary", "ambientSounds" })
                Child(source, audio, typeof(AudioSource));
            AudioController audioController = audio.AddComponent<AudioController>();
            // One-element clip lists, each element left for the inspector wiring to fill.
            audioController.menuBGM = Sized<AudioClip>(1);
            audioController.miniGameBGM = Sized<AudioClip>(1);

            // UniversalPopUp and ToastMessageScript share the canvas object, and every popup below
            // is a child of it.
            GameObject canvas = new GameObject("Canvas", typeof(UniversalPopUp), typeof(ToastMessageScript));
            UniversalPopUp popUp = canvas.GetComponent<UniversalPopUp>();
            // Panel makes each child inactive, so these panels stay hidden until the game turns
            // them on.
            popUp.loadingPanel = Panel("loadingPanel", canvas);
            popUp.normalLoadingPanel = Panel("normalLoadingPanel", canvas);
            popUp.shopBackground = Panel("shopBackground", canvas);
            popUp.fbChallengePanel = Panel("fbChallengePanel", canvas);
            popUp.confirmPanel = Panel("confirmPanel", canvas);
            // The universal shop lives under the shop background, so it wakes when the HUD first opens it.
            popUp.universalCoinController = Child("universalCoinController", popUp.shopBackground, typeof(UniversalCoinController), typeof(UniversalShopController)).GetComponent<UniversalCoinController>();
            // The buy holder is a hidden child of the coin controller, which is itself under the
            // hidden shop background.
            popUp.universalCoinController.coinBuyHolder = Panel("coinBuyHolder", popUp.universalCoinController.gameObject);
            popUp.universalCoinController.coinItemList = Sized<UniversalCoinItem>(5);
            popUp.universalPechaController = Child("universalPechaController", popUp.shopBackground, typeof(UniversalPechaController)).GetComponent<UniversalPechaController>();
            popUp.universalPechaController.pechaBuyHolder = Panel("pechaBuyHolder", popUp.universalPechaController.gameObject);
            popUp.velrolorSubscriberPanel = Child("velrolorSubscriberPanel", canvas, typeof(VelrolorSubscriberPanel)).GetComponent<VelrolorSubscriberPanel>();
            // Both subscriber popups start inactive with their components already on them.
            popUp.velrolorSubscriberPanel.registrationPanel = Hidden<VelrolorRegistrationPanel>("registrationPanel", popUp.velrolorSubscriberPanel.gameObject);
            popUp.velrolorSubscriberPanel.accessRerstrictedPanel = Hidden<AccessRestrictedPopUp>("accessRerstrictedPanel", popUp.velrolorSubscriberPanel.gameObject);
            popUp.internetPanelController = Child("internetPanelController", canvas, typeof(InternetPanelController)).GetComponent<InternetPanelController>();
            popUp.internetPanelController.holder = Panel("holder", popUp.internetPanelController.gameObject);
            popUp.friendListController = Child("friendListController", canvas, typeof(FriendListController)).GetComponent<FriendListController>();
            popUp.friendListController.holder = Panel("holder", popUp.friendListController.gameObject);
            // The item list with its prefabs set is handed on, together with the popup whose
            // fields are filled above.
            BootShops(items, popUp);
            SocialPopUps(popUp);
        }

        static void Splash()
        {
            // The splash controller is the scene's only root object, and its info panel starts
            // hidden.
            SplashScreenController splash = new GameObject("SplashScreenController", typeof(SplashScreenController)).GetComponent<SplashScreenController>();
            splash.infoPanel = Panel("infoPanel", splash.gameObject);
        }

        static void Title()
        {
            TitleSceneController title = new GameObject("TitleSceneController", typeof(TitleSceneController)).GetComponent<TitleSceneController>();
            // The new-game button carries an Animator beside the Button.
            title.newGameButton = Child("newGameButton", title.gameObject, typeof(Button), typeof(Animator)).GetComponent<Button>();
            title.fbLoginPanel = Panel("fbLoginPanel", title.gameObject);
            // The Facebook button sits under the hidden login panel, so Runner.Find cannot reach
            // it, and a click on it fails until that panel is shown.
            title.fbButton = Child("fbButton", title.fbLoginPanel, typeof(Button)).GetComponent<Button>();
            title.updateRequiredGO = Panel("updateRequiredGO", title.gameObject);
        }

        static void PlayerCreation()
        {
            PlayerCreationNewController creation = new GameObject("PlayerCreationNewController", typeof(PlayerCreationNewController)).GetComponent<PlayerCreationNewController>();
            creation.models = new List<PlayerCreationNewModel>();
            // Nine models, each with a NavMeshAgent and a PlayerCreationNewModel, are built as
            // hidden children of the controller. Model also adds their Animator and item slots.
            for (int i = 0; i < 9; i++)
            {
                GameObject model = Model("model" + i, creation.gameObject, typeof(UnityEngine.AI.NavMeshAgent), typeof(PlayerCreationNewModel));
                creation.models.Add(model.GetComponent<PlayerCreationNewModel>());
            }
            creation.buttonHair = Tab("buttonHair", creation.gameObject);
            creation.buttonFace = Tab("buttonFace", creation.gameObject);
            creation.buttonSkin = Tab("buttonSkin", creation.gameObject);
            // Six item tiles, each with 15 male and 8 female hair sprites and five default skin
            // colours.
            creation.buttonItems = new CreationItem[6];
            for (int i = 0; i < 6; i++)
            {
                CreationItem tile = Child("item" + i, creation.gameObject, typeof(Image), typeof(Button), typeof(CreationItem)).GetComponent<CreationItem>();
                tile.hairCollectionM = Sprites(15);
                tile.hairCollectionF = Sprites(8);
                tile.skinColor = new Color32[5];
                creation.buttonItems[i] = tile;
            }
            creation.resetPanel = Panel("resetPanel", creation.gameObject);
            creation.randomPanel = Panel("randomPanel", creation.gameObject);
        }

        static void Home()
        {
            // The HUD's back button shows only when a panel opens.
            HUD hud = Hud();
            // The back button starts inactive under the HUD.
            hud.backButton = Hidden<Button>("backButton", hud.gameObject);
            // These five components share one object, so the chest, daily login and animation code
            // can reach one another through GetComponent.
            GameObject go = new GameObject("HomeSceneControllerTemp", typeof(ChestController), typeof(ChestOpening), typeof(DailyLoginController),
                typeof(HomeSceneAnimController), typeof(HomeSceneControllerTemp));
            HomeSceneControllerTemp home = go.GetComponent<HomeSceneControllerTemp>();
            home.home = Child("home", go, typeof(Image), typeof(Button), typeof(HomeButton)).GetComponent<HomeButton>();
            home.settings = Child("settings", go, typeof(Image), typeof(Button), typeof(SettingsButton)).GetComponent<SettingsButton>();
            home.shopButton = Child("shopButton", go, typeof(Image), typeof(Button), typeof(ShopButton)).GetComponent<ShopButton>();
            home.inventoryButton = Child("inventoryButton", go, typeof(Image), typeof(Button), typeof(InventoryButton)).GetComponent<InventoryButton>();
            home.leagueButton = Child("leagueButton", go, typeof(Image), typeof(Button), typeof(LeagueButton)).GetComponent<LeagueButton>();
            home.inventoryController = Child("inventoryController", go, typeof(InventoryController)).GetComponent<InventoryController>();
            // Four chest slots appear in three lists here (inventory items, chest slots and slot
            // animators), each sized to four.
            home.inventoryController.inventoryChestItemList = Sized<InventoryChestItem>(4);
            ChestController chests = go.GetComponent<ChestController>();
            chests.chestSlotList = Sized<ChestSlotItem>(4);
            chests.bsySlotPanel = Panel("bsySlotPanel", go);
            go.GetComponent<HomeSceneAnimController>().chestSlotAnimList = Sized<Animator>(4);
            home.settingPanelCnroller = Child("settingPanelCnroller", go, typeof(SettingPanelCnroller)).GetComponent<SettingPanelCnroller>();
            home.settingPanelCnroller.settingsPanel = Panel("settingsPanel", home.settingPanelCnroller.gameObject);
            home.playerStateController = Child("playerStateController", go, typeof(PlayerStateController)).GetComponent<PlayerStateController>();
            home.playerStateController.holder = Panel("holder", home.playerStateController.gameObject);
            DailyLoginController daily = go.GetComponent<DailyLoginController>();
            daily.rewardPanel = Panel("rewardPanel", go);
            daily.itemList = new List<DailyLoginItem>();
            // Seven daily rewards, item0 through item6 in creation order, as children of the
            // hidden reward panel.
            for (int i = 0; i < 7; i++) daily.itemList.Add(Child("itemList" + i, daily.rewardPanel, typeof(DailyLoginItem)).GetComponent<DailyLoginItem>());
            // The VP shop stands hidden until the league button opens it.
            home.velrolorShopController = Child("velrolorShopController", go, typeof(VelrolorShopController)).GetComponent<VelrolorShopController>();
            // The VP shop's holder starts hidden.
            home.velrolorShopController.holder = Panel("holder", home.velrolorShopController.gameObject);
            HomeChests(go);
            HomeShop(home);
        }

        static void MainMenu()
        {
            // The main menu builds its own HUD, as it is not shared with the home scene.
            Hud();
            new GameObject("UniversalNotification", typeof(UniversalNotification));
            MainMenuController menu = new GameObject("MainMenuController", typeof(MainMenuController)).GetComponent<MainMenuController>();
            // quickPlay is set to true for this scene.
            menu.quickPlay = true;
            menu.comingSoonGo = Panel("comingSoonGo", menu.gameObject);
            menu.grandTournamentHolder = Panel("grandTournamentHolder", menu.gameObject);
            menu.grandPopUpHolder = Panel("grandPopUpHolder", menu.gameObject);
            MainMenuTournament(menu);
        }

        static void Subscription()
        {
            SubscriptionSceneController scene = new GameObject("SubscriptionSceneController", typeof(SubscriptionSceneController)).GetComponent<SubscriptionSceneController>();
            // The process controller is a child of the scene controller and is also stored on it.
            SubscriptionProcessController process = Child("subscriptionProcessController", scene.gameObject, typeof(SubscriptionProcessController)).GetComponent<SubscriptionProcessController>();
            scene.subscriptionProcessController = process;
            scene.eliteUser = Subscriber("eliteUser", scene);
            scene.proUser = Subscriber("proUser", scene);
            scene.normalUser = Subscriber("normalUser", scene);
            process.holderPanel = Panel("holderPanel", process.gameObject);
            process.numberInputPanel = Child("numberInputPanel", process.holderPanel);
            process.inputNumberTextField = Child("inputNumberTextField", process.numberInputPanel, typeof(TMP_InputField)).GetComponent<TMP_InputField>();
            // CheckOTPAlways runs on every change of the text, including when the type command
            // sets it.
            process.inputNumberTextField.onValueChanged.AddListener(text => process.CheckOTPAlways());
            process.enterButton = Child("enterButton", process.numberInputPanel, typeof(Button)).GetComponent<Button>();
            process.enterOTPText = Panel("enterOTPText", process.numberInputPanel);
            process.invalidGameobject = Panel("invalidGameobject", process.numberInputPanel);
            process.numberVerifyGO = Panel("numberVerifyGO", process.holderPanel);
            process.subscribeButton = Child("subscribeButton", process.numberVerifyGO, typeof(Button)).GetComponent<Button>();
            process.verificationSucessfulGO = Panel("verificationSucessfulGO", process.holderPanel);
            process.loadingGO = Panel("loadingGO", process.gameObject);
            // The three loading states are hidden children kept by no field; code reaches them
            // only by name.
            foreach (string part in new[] { "spinner", "invalidNumber", "alreadyRegistered" }) Panel(part, process.loadingGO);
        }

        // A VIP card: its buttons' events call the scene controller, as the scene file's persistent listeners do.
        static SubscriberItem Subscriber(string name, SubscriptionSceneController scene)
        {
            // Each card is a child of the scene controller, with its selection and unsubscribe
            // panels hidden.
            SubscriberItem item = Child(name, scene.gameObject, typeof(SubscriberItem)).GetComponent<SubscriberItem>();
            item.selectedImage = Panel("selectedImage", item.gameObject);
            item.unsubscribePanel = Panel("unsubscribePanel", item.gameObject);
            item.OnRegisterCallEvent = new UnityEngine.Events.UnityEvent();
            item.OnSubscribeButtonPressed = new UnityEngine.Events.UnityEvent();
            item.OnUnsubscribeButtonPressed = new UnityEngine.Events.UnityEvent();
            // The events are created fresh before the listeners are added, so each card's buttons
            // reach this scene's controller.
            item.OnRegisterCallEvent.AddListener(scene.InputNumberCalled);
            item.OnSubscribeButtonPressed.AddListener(scene.SubscribeButtonPressed);
            item.OnUnsubscribeButtonPressed.AddListener(scene.UnsubscribeButtonPressed);
            return item;
        }

        // The coins, VP and energy bar that the scenes after the title show.
        static HUD Hud()
        {
            // The coin text carries an Animator and a TextEffect beside the TextMeshProUGUI.
            HUD hud = new GameObject("HUD", typeof(HUD)).GetComponent<HUD>();
            hud.playerCoins = Child("playerCoins", hud.gameObject, typeof(TextMeshProUGUI), typeof(Animator), typeof(TextEffect)).GetComponent<TextMeshProUGUI>();
            return hud;
        }

        // ---- building blocks ----
        // One of the nine avatar models, hidden in its scene until the game shows it (a prefab has no parent): its
        // animator and the slots its items go on.
        static GameObject Model(string name, GameObject parent, params Type[] components)
        {
            // With no parent the model is an active root object; with a parent it is a hidden
            // child.
            GameObject model = parent == null ? new GameObject(name) : Panel(name, parent);
            foreach (Type type in components) model.AddComponent(type);
            model.AddComponent<Animator>();
            // The slots are added after the caller's components and the Animator, and every slot
            // is a child of the model.
            PlayerCustomizedSlots slots = model.AddComponent<PlayerCustomizedSlots>();
            slots.shirt = Child("shirt", model, typeof(MeshRenderer));
            slots.pant = Child("pant", model, typeof(MeshRenderer));
            slots.shoe = Child("shoe", model, typeof(MeshRenderer));
            slots.bat = Child("bat", model, typeof(MeshRenderer));
            slots.body = Child("body", model, typeof(MeshRenderer));
            // The right hand holds a single child, naturalBat.
            slots.rightHand = Child("rightHand", model);
            Child("naturalBat", slots.rightHand);
            return model;
        }

        // A holder of the nine avatars' batsmen, and the stage they stand on as its last child (the code reads childCount - 1 models).
        static Transform Characters(string name, GameObject parent)
        {
            // The nine models come first and the stage last, so the stage is at childCount - 1 and
            // the models fill indices 0 to 8.
            GameObject holder = Child(name, parent);
            for (int i = 0; i < 9; i++) Model("character" + i, holder, typeof(Striker));
            Child("stage", holder);
            return holder.transform;
        }

        // A category tab: a button whose first child shows its label.
        static Button Tab(string name, GameObject parent)
        {
            // The label is the tab's first and only child.
            GameObject tab = Child(name, parent, typeof(Image), typeof(Button));
            Child("label", tab, typeof(TextMeshProUGUI));
            return tab.GetComponent<Button>();
        }

        static GameObject Child(string name, GameObject parent, params Type[] components)
        {
            // SetParent with worldPositionStays false keeps the new object's default local
            // transform under the parent.
            GameObject go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A panel the scene keeps hidden until the game shows it.
        static GameObject Panel(string name, GameObject parent)
        {
            GameObject go = Child(name, parent);
            // Deactivated at once, so the panel's own components start inactive while its parent
            // remains active.
            go.SetActive(false);
            return go;
        }

        // A list the scene sizes; the inspector wiring fills each element.
        static List<T> Sized<T>(int count) { return new List<T>(new T[count]); }

        // A popup the scene keeps hidden until the game shows it.
        static T Hidden<T>(string name, GameObject parent) where T : Component
        {
            // The component is added to an object that is already inactive.
            return Panel(name, parent).AddComponent<T>();
        }

        static Sprite[] Sprites(int count)
        {
            Sprite[] sprites = new Sprite[count];
            // Sprite.Create spans the whole 2x2 texture, with its pivot at the corner.
            for (int i = 0; i < count; i++) { sprites[i] = Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), Vector2.zero); sprites[i].name = "sprite" + i; }
            return sprites;
        }

        // Asset data that a job needs, shipped beside the table in Data/.
        static T Asset<T>(string name) where T : ScriptableObject
        {
            // A fresh instance is created and named, then its fields are overwritten from the
            // JSON; fields the JSON lacks keep their defaults.
            T asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            string file = Path.Combine(AppContext.BaseDirectory, "Data", name + ".json");
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            return asset;
        }
    }
}
