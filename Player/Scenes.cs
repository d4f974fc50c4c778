// The scene table: for each scene the game loads (src/Code/Scenes.cs), the objects and components that scene
// holds, and the size of each list a job indexes. Unity's scene files hold this; art is not rebuilt. Whatever a
// scene does not set here, the engine's inspector wiring fills (PLAN.md).
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class SceneTable
    {
        // Unity's first scene: the persistent object that starts the game.
        public const string First = "Boot";

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
        {
            { First, Boot },
            { "SplashScreen", Splash },
            { "TitleScene", Title },
        };

        public static void Build(string name)
        {
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
        }

        static void Boot()
        {
            GameObject go = new GameObject("GameController", typeof(GameController), typeof(DataManager), typeof(GamesparksManager),
                typeof(GamesparkDataExtraction), typeof(AnalyticsManager), typeof(InternetNetwork),
                typeof(BackButtonController), typeof(SpriteManager), typeof(FacebookManager), typeof(FirebaseManager),
                typeof(FirebaseAnalytics), typeof(AdController), typeof(VelrolorAPIController));
            DataManager data = go.GetComponent<DataManager>();
            data.questDataEasy = Asset<QuestData>("QuestDataEasy");
            data.questDataMedium = Asset<QuestData>("QuestDataMedium");
            data.questDataHard = Asset<QuestData>("QuestDataHard");
            data.botPlayerData = Asset<BotPlayerData>("BotPlayerData");
            SpriteManager sprites = go.GetComponent<SpriteManager>();
            sprites.coinSpriteList = Sprites(5);
            sprites.pechaSpriteList = Sprites(5);
            sprites.chestSpriteList = Sprites(6);

            GameObject audio = new GameObject("AudioController");
            foreach (string source in new[] { "backgroundMusic", "soundOne", "miniGameSounds", "commentary", "ambientSounds" })
                Child(source, audio, typeof(AudioSource));
            AudioController audioController = audio.AddComponent<AudioController>();
            audioController.menuBGM = Sized<AudioClip>(1);
            audioController.miniGameBGM = Sized<AudioClip>(1);

            GameObject canvas = new GameObject("Canvas", typeof(UniversalPopUp), typeof(ToastMessageScript));
            UniversalPopUp popUp = canvas.GetComponent<UniversalPopUp>();
            popUp.loadingPanel = Panel("loadingPanel", canvas);
            popUp.normalLoadingPanel = Panel("normalLoadingPanel", canvas);
            popUp.shopBackground = Panel("shopBackground", canvas);
            popUp.fbChallengePanel = Panel("fbChallengePanel", canvas);
            popUp.confirmPanel = Panel("confirmPanel", canvas);
        }

        static void Splash()
        {
            SplashScreenController splash = new GameObject("SplashScreenController", typeof(SplashScreenController)).GetComponent<SplashScreenController>();
            splash.infoPanel = Panel("infoPanel", splash.gameObject);
        }

        static void Title()
        {
            TitleSceneController title = new GameObject("TitleSceneController", typeof(TitleSceneController)).GetComponent<TitleSceneController>();
            title.newGameButton = Child("newGameButton", title.gameObject, typeof(Button), typeof(Animator)).GetComponent<Button>();
            title.fbLoginPanel = Panel("fbLoginPanel", title.gameObject);
            title.fbButton = Child("fbButton", title.fbLoginPanel, typeof(Button)).GetComponent<Button>();
            title.updateRequiredGO = Panel("updateRequiredGO", title.gameObject);
        }

        // ---- building blocks ----
        static GameObject Child(string name, GameObject parent, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A panel the scene keeps hidden until the game shows it.
        static GameObject Panel(string name, GameObject parent)
        {
            GameObject go = Child(name, parent);
            go.SetActive(false);
            return go;
        }

        // A list the scene sizes; the inspector wiring fills each element.
        static List<T> Sized<T>(int count) { return new List<T>(new T[count]); }

        static Sprite[] Sprites(int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++) { sprites[i] = Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), Vector2.zero); sprites[i].name = "sprite" + i; }
            return sprites;
        }

        // Asset data that a job needs, shipped beside the table in Data/.
        static T Asset<T>(string name) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            string file = Path.Combine(AppContext.BaseDirectory, "Data", name + ".json");
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            return asset;
        }
    }
}
