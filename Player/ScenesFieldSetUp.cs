// The scene table's bot/PvP match (FieldSetUp) and the tutorial match (FieldSetUpTutorial): the match driver, the
// minigame controller with its phases (children 0-3) and the appeal (child 4), the minigame HUD, the golly score
// board and what their code finds. The field itself (ground, pitch, stumps, ball, fielders, sling camera, stages)
// comes from the shared field builder (ScenesField.cs).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        // The bot (or PvP) match: TestSim_GM drives BattingMinigameController ball by ball.
        static void FieldSetUp()
        {
            GameObject root = FieldScene(typeof(BattingMinigameController), out GameObject[] phases, out GameObject canvas, out MinigameUIController hud);
            BattingMinigameController controller = root.GetComponent<BattingMinigameController>();
            controller.minigameUIController = hud;
            controller.cameraManager = root.GetComponent<RunTimeData>().cameraAnimManager;
            TestSim_GM sim = new GameObject("TestSim_GM").AddComponent<TestSim_GM>();
            sim.battingMinigame = controller;

            PhaseOneController one = phases[0].AddComponent<PhaseOneController>();
            one.startBatting = Child("startBatting", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
            one.loftedBtn = Child("loftedBtn", canvas, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            one.changeFieldSetUp = EditFieldSetupButton(canvas);
            one.countImage = CountDown(canvas, out one.countDownSprite);
            one.minigameUi = hud;
            one.testSimV2 = sim;
            one.npc = Npcs();
            BowlingInteraction1 bowling = Child("bowlingInteraction", phases[0], typeof(BowlingInteraction1)).GetComponent<BowlingInteraction1>();
            one.bowlingInteractionObj = bowling.gameObject;
            one.bowlingQualityMeter = bowling.bowlingQualityMeter = QualityMeter(canvas);
            one.dropZone = bowling.dropZone = Child("dropZone", canvas, typeof(Image), typeof(Animator)).GetComponent<RectTransform>();
            one.pitchAngleArrow = bowling.pitchAngleArrow = Child("pitchAngleArrow", canvas, typeof(Image)).GetComponent<RectTransform>();
            one.ballCollisionPlane = bowling.ballCollisionPlane = Panel("ballCollisionPlane", phases[0]);

            PhaseTwoController two = phases[1].AddComponent<PhaseTwoController>();
            two.minigameUIController = hud;
            two.myCanvas = canvas.GetComponent<Canvas>();
            two.loftedBtn = (RectTransform)one.loftedBtn.transform;
            SlingShot(out two.slingShotCamera, out two.sling, out two.anchor, out two.anchorBase, out two.leftGulti, out two.rightGulti);
            ShotButtons(canvas, out two.leftButton, out two.rightButton, out two.middleButton);
            two.arrow = Child("arrow", canvas, typeof(Image), typeof(Animator)).GetComponent<RectTransform>();
            two.arrowAnimator = two.arrow.GetComponent<Animator>();

            phases[2].AddComponent<PhaseThreeController>();

            PhaseFourController four = phases[3].AddComponent<PhaseFourController>();
            phases[3].AddComponent<FielderPseudoCutScene>();
            four.presentationPanel = PresentationPanel(canvas);
            four.outcomeText = OutcomeText(canvas);

            AppealController appeal = phases[4].AddComponent<AppealController>();
            appeal.outcomeText = four.outcomeText;
            appeal.dicisionPanel = DecisionPanel(canvas);
        }

        // The tutorial match: TestSim_Tutorial drives BattingMinigameTutorial; MinigameTutorialController talks the
        // player through batting, the super stack and bowling, and ends at home.
        static void FieldSetUpTutorial()
        {
            GameObject root = FieldScene(typeof(BattingMinigameTutorial), out GameObject[] phases, out GameObject canvas, out MinigameUIController hud);
            BattingMinigameTutorial controller = root.GetComponent<BattingMinigameTutorial>();
            controller.minigameUIController = hud;
            controller.cameraManager = root.GetComponent<RunTimeData>().cameraAnimManager;
            TestSim_Tutorial sim = new GameObject("TestSim_Tutorial").AddComponent<TestSim_Tutorial>();
            sim.battingMinigame = controller;
            MinigameTutorialController tutorial = TutorialPanel(canvas, hud);
            tutorial.testSim = sim;
            tutorial.battingMinigame = controller;
            controller.tutorial = tutorial;

            PhaseOneTutorial one = phases[0].AddComponent<PhaseOneTutorial>();
            one.startBatting = Child("startBatting", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
            one.loftedBtn = Child("loftedBtn", canvas, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            one.changeFieldSetUp = EditFieldSetupButton(canvas);
            one.countImage = CountDown(canvas, out one.countDownSprite);
            one.minigameUi = hud;
            one.bowlingQualityMeter = QualityMeter(canvas);
            one.dropZone = Child("dropZone", canvas, typeof(Image), typeof(Animator)).GetComponent<RectTransform>();
            one.pitchAngleArrow = Child("pitchAngleArrow", canvas, typeof(Image)).GetComponent<RectTransform>();
            one.ballCollisionPlane = Panel("ballCollisionPlane", phases[0]);
            one.npc = Npcs();
            one.tutorial = tutorial;

            PhaseTwoTutorial two = phases[1].AddComponent<PhaseTwoTutorial>();
            two.minigameUIController = hud;
            two.myCanvas = canvas.GetComponent<Canvas>();
            two.tutorial = tutorial;
            two.loftedBtn = (RectTransform)one.loftedBtn.transform;
            SlingShot(out two.slingShotCamera, out two.sling, out two.anchor, out two.anchorBase, out two.leftGulti, out two.rightGulti);
            ShotButtons(canvas, out two.leftButton, out two.rightButton, out two.middleButton);
            two.arrow = Child("arrow", canvas, typeof(Image), typeof(Animator)).GetComponent<RectTransform>();
            two.arrowAnimator = two.arrow.GetComponent<Animator>();

            phases[2].AddComponent<PhaseThreeTutorial>().tutorial = tutorial;

            PhaseFourTutorial four = phases[3].AddComponent<PhaseFourTutorial>();
            four.presentationPanel = PresentationPanel(canvas);
            four.outcomeText = OutcomeText(canvas);
            four.tutorial = tutorial;

            AppealController appeal = phases[4].AddComponent<AppealController>();
            appeal.outcomeText = four.outcomeText;
            appeal.dicisionPanel = DecisionPanel(canvas);
        }

        // The tutorial's talking panel (its own image and animator): the dialogue, the hand, the buttons, the
        // four/six/stack check boxes, the coins text and the sling bowling panel.
        static MinigameTutorialController TutorialPanel(GameObject canvas, MinigameUIController hud)
        {
            GameObject go = Child("MinigameTutorialController", canvas, typeof(Image), typeof(Animator));
            MinigameTutorialController tutorial = go.AddComponent<MinigameTutorialController>();
            tutorial.dialogueText = Child("dialogueText", go, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            tutorial.handAnim = Child("handAnim", go, typeof(Image), typeof(Animator)).GetComponent<Animator>();
            tutorial.tapToContinueButton = Child("tapToContinueButton", go, typeof(Image), typeof(Button)).GetComponent<Button>();
            Child("label", tutorial.tapToContinueButton.gameObject, typeof(TextMeshProUGUI));
            tutorial.gotoBowlingButton = Child("gotoBowlingButton", go, typeof(Image), typeof(Button)).GetComponent<Button>();
            tutorial.keepBattingButton = Child("keepBattingButton", tutorial.gotoBowlingButton.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
            tutorial.gotoBowlingButton.gameObject.SetActive(false);
            tutorial.endTutorialButton = Child("endTutorialButton", go, typeof(Image), typeof(Button)).GetComponent<Button>();
            tutorial.endTutorialButton.gameObject.SetActive(false);
            tutorial.checkBoxPanel = Child("checkBoxPanel", go);
            tutorial.checkBoxFour = Child("checkBoxFour", tutorial.checkBoxPanel, typeof(Image), typeof(Animator)).GetComponent<Image>();
            tutorial.checkBoxSix = Child("checkBoxSix", tutorial.checkBoxPanel, typeof(Image), typeof(Animator)).GetComponent<Image>();
            tutorial.checkBoxStack = Child("checkBoxStack", tutorial.checkBoxPanel, typeof(Image), typeof(Animator)).GetComponent<Image>();
            tutorial.getCoinsText = Child("getCoinsText", go, typeof(TextMeshProUGUI), typeof(Animator)).GetComponent<TextMeshProUGUI>();
            tutorial.superStackButtonAnim = hud.SpecialShotButton.GetComponent<Animator>();
            tutorial.bowlingController = SlingBowling(canvas);
            return tutorial;
        }

        // The sling bowling panel, hidden while the player bats: the pointer's start (its first child the start image)
        // and end, the three length images under the blinking holder.
        static SlingShotBowlingController SlingBowling(GameObject canvas)
        {
            GameObject go = Panel("SlingShotBowlingController", canvas);
            SlingShotBowlingController bowling = go.AddComponent<SlingShotBowlingController>();
            bowling.pointerStart = Child("pointerStart", go, typeof(LineRenderer)).transform;
            Child("startImage", bowling.pointerStart.gameObject, typeof(Image));
            bowling.pointerEnd = Child("pointerEnd", go, typeof(Image)).transform;
            GameObject lengths = Child("lengths", go, typeof(Animator));
            bowling.fullLengthImage = Child("fullLengthImage", lengths, typeof(Image)).GetComponent<Image>();
            bowling.goodLengthImage = Child("goodLengthImage", lengths, typeof(Image)).GetComponent<Image>();
            bowling.halfLengthImage = Child("halfLengthImage", lengths, typeof(Image)).GetComponent<Image>();
            return bowling;
        }

        // What both scenes hold on the shared field: the minigame's phase holders, the batsman, the minigame HUD with
        // its minimap, the score board and the emoji panel.
        static GameObject FieldScene(Type minigame, out GameObject[] phases, out GameObject canvas, out MinigameUIController hud)
        {
            GameObject root = Field(minigame);
            phases = PhaseHolders(root);
            SceneBatsman();
            canvas = new GameObject("MinigameCanvas", typeof(Canvas));
            hud = MinigameHud(canvas);
            GollyBoard(canvas);
            MatchChat();
            root.GetComponent<FielderManager>().miniMap = Minimap(hud);
            return root;
        }

        // The batsman these scenes hold (their drivers create none): a player's model, the batsman holder's first child.
        static void SceneBatsman()
        {
            StrikerModel("striker").transform.SetParent(GameObject.Find("batsman").transform, false);
        }

        // The minigame controller's children in the order its Awake reads them: phases one to four, the appeal.
        static GameObject[] PhaseHolders(GameObject minigame)
        {
            GameObject[] phases = new GameObject[5];
            string[] names = { "PhaseOne", "PhaseTwo", "PhaseThree", "PhaseFour", "Appeal" };
            for (int i = 0; i < phases.Length; i++) phases[i] = Child(names[i], minigame);
            return phases;
        }

        // The minigame HUD: the super stack button (its first child is its glow), the custom field setup panel.
        static MinigameUIController MinigameHud(GameObject canvas)
        {
            MinigameUIController hud = Child("MinigameUIController", canvas, typeof(MinigameUIController)).GetComponent<MinigameUIController>();
            hud.SpecialShotButton = Child("SpecialShotButton", hud.gameObject, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            Child("glow", hud.SpecialShotButton.gameObject, typeof(Image));
            hud.customFieldSetupController = CustomFieldSetup(hud.gameObject);
            return hud;
        }

        // The minimap of the fielders (the HUD's minimap), shown when a field setup is applied.
        static Minimap Minimap(MinigameUIController hud)
        {
            Minimap map = Child("miniMap", hud.gameObject, typeof(Animator), typeof(Minimap)).GetComponent<Minimap>();
            map.gameObject.SetActive(false);
            hud.minimap = map.gameObject;
            return map;
        }

        // The custom field setup: nine draggable fielders on a small map (child 0/0), the presets and apply/close; its
        // positions come from the field's setup controller.
        static CustomFieldSetupController CustomFieldSetup(GameObject parent)
        {
            GameObject go = Child("CustomFieldSetupController", parent, typeof(Animator));
            GameObject map = Child("fielderMap", Child("panel", go));
            for (int i = 0; i < 9; i++) Child("fielder" + i, map, typeof(Image), typeof(UnityEngine.EventSystems.EventTrigger), typeof(DragAbleFielder));
            CustomFieldSetupController fs = go.AddComponent<CustomFieldSetupController>();
            fs.upperLeft = Corner("upperLeft", go, -200f, 200f);
            fs.upperRight = Corner("upperRight", go, 200f, 200f);
            fs.lowerLeft = Corner("lowerLeft", go, -200f, -200f);
            fs.lowerRight = Corner("lowerRight", go, 200f, -200f);
            // Its buttons wait hidden until the setup button's "visible" clip shows them; apply's or close's "hidden" clip hides
            // them again (the map stays awake: the setup button places its fielders half-way through the clip).
            GameObject buttons = Panel("buttons", go);
            AnimationEvent(go.GetComponent<Animator>(), "visible", () => buttons.SetActive(!buttons.activeSelf));
            go.GetComponent<Animator>().AddEvent("hidden", "AnimationEvent");
            Button Preset(string name) { return Child(name, buttons, typeof(Image), typeof(Button)).GetComponent<Button>(); }
            fs.aggressive1 = Preset("aggressive1"); fs.aggressive2 = Preset("aggressive2"); fs.aggressive3 = Preset("aggressive3"); fs.aggressive4 = Preset("aggressive4");
            fs.defensive1 = Preset("defensive1"); fs.defensive2 = Preset("defensive2"); fs.defensive3 = Preset("defensive3"); fs.defensive4 = Preset("defensive4");
            fs.ordinary1 = Preset("ordinary1"); fs.ordinary2 = Preset("ordinary2"); fs.ordinary3 = Preset("ordinary3"); fs.ordinary4 = Preset("ordinary4");
            fs.fsetupController = GameObject.Find("fieldSetup");
            fs.applyBtn = Preset("applyBtn");
            fs.closeBtn = Preset("closeBtn");
            return fs;
        }

        static CornerPoint Corner(string name, GameObject parent, float x, float y)
        {
            CornerPoint corner = Child(name, parent, typeof(CornerPoint)).GetComponent<CornerPoint>();
            corner.transform.localPosition = new Vector3(x, y, 0f);
            return corner;
        }

        // The golly score board: runs, the six balls' marks, both players, and the offline end panel.
        static GollyUIController GollyBoard(GameObject canvas)
        {
            GollyUIController golly = Child("GollyUIController", canvas, typeof(GollyUIController)).GetComponent<GollyUIController>();
            golly.runText = Child("runText", golly.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            golly.opponentRunText = Child("opponentRunText", golly.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            golly.ballText = new Text[6];
            for (int i = 0; i < 6; i++) golly.ballText[i] = Child("ballText" + i, golly.gameObject, typeof(Text)).GetComponent<Text>();
            golly.waitingPanel = Panel("waitingPanel", Child("waitingHolder", golly.gameObject));
            golly.endPanelOffline = Hidden<EndPanelOffline>("endPanelOffline", golly.gameObject).gameObject;
            return golly;
        }

        // The edit-field-setup button: its first child is its icon, its fifth its label.
        static Button EditFieldSetupButton(GameObject canvas)
        {
            GameObject go = Child("changeFieldSetUp", canvas, typeof(Image), typeof(Button));
            Child("icon", go, typeof(Image));
            for (int i = 1; i < 4; i++) Child("part" + i, go);
            Child("label", go, typeof(Text));
            return go.GetComponent<Button>();
        }

        // The count down before a ball: an image under a holder that hides once the ball is bowled.
        static Image CountDown(GameObject canvas, out Sprite[] sprites)
        {
            sprites = Sprites(3);
            return Child("countImage", Child("countDown", canvas), typeof(Image)).GetComponent<Image>();
        }

        // The bowling quality meter: fills holds the zones (even children) and their markers (odd children), left
        // to right; the indicator moves only by its clip, so it reads where it stands.
        static BowlingQualityMeter QualityMeter(GameObject canvas)
        {
            GameObject go = Child("bowlingQualityMeter", canvas, typeof(Animator));
            GameObject fills = Child("fills", go);
            for (int i = 0; i < 13; i++)
            {
                GameObject part = Child((i % 2 == 0 ? "zone" : "marker") + i, fills, typeof(LayoutElement));
                part.transform.localPosition = new Vector3(i * 10f, 0f, 0f);
            }
            BowlingQualityMeter meter = go.AddComponent<BowlingQualityMeter>();
            meter.fills = fills.GetComponent<RectTransform>();
            meter.indicatorAnim = Child("indicator", go, typeof(Image), typeof(Animator)).GetComponent<Animator>();
            go.SetActive(false);
            return meter;
        }

        // The sling: its camera and the collider it aims at, the sling (its first child the pull's particles), the
        // anchor and, beside it, the base (a straight pull down aims at 90 degrees), the two rubber bands.
        static void SlingShot(out Camera camera, out Transform sling, out Transform anchor, out Transform anchorBase, out LineRenderer left, out LineRenderer right)
        {
            GameObject holder = new GameObject("slingShot");
            camera = SlingCamera(holder);
            sling = Child("sling", holder, typeof(Image)).transform;
            Child("slingParticle", sling.gameObject, typeof(ParticleSystem));
            anchor = Child("anchor", holder).transform;
            anchor.position = SlingAnchor;
            anchorBase = Child("anchorBase", holder).transform;
            anchorBase.position = SlingAnchor + new Vector3(100f, 0f, 0f);
            left = Child("leftGulti", holder, typeof(LineRenderer)).GetComponent<LineRenderer>();
            right = Child("rightGulti", holder, typeof(LineRenderer)).GetComponent<LineRenderer>();
        }

        // The three shot buttons share one holder, which phase two hides.
        static void ShotButtons(GameObject canvas, out Button left, out Button right, out Button middle)
        {
            GameObject holder = Child("shotButtons", canvas);
            left = Child("leftButton", holder, typeof(Image), typeof(Button)).GetComponent<Button>();
            right = Child("rightButton", holder, typeof(Image), typeof(Button)).GetComponent<Button>();
            middle = Child("middleButton", holder, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        // The street's passers-by: two people (the holder's first children) and the animals.
        static NPCBehaviourController Npcs()
        {
            GameObject npcs = new GameObject("npcHolder");
            Child("npc1", npcs, typeof(Animator), typeof(NavMeshAgent), typeof(NPCController));
            Child("npc2", npcs, typeof(Animator), typeof(NavMeshAgent), typeof(NPCController));
            NPCBehaviourController holder = npcs.AddComponent<NPCBehaviourController>();
            holder.murgi = Child("murgi", npcs, typeof(NavMeshAgent), typeof(Animator), typeof(MurgiController)).GetComponent<MurgiController>();
            holder.murgi1 = Child("murgi1", npcs, typeof(NavMeshAgent), typeof(Animator), typeof(MurgiController)).GetComponent<MurgiController>();
            holder.doggy = Child("doggy", npcs, typeof(NavMeshAgent), typeof(Animator), typeof(DoggyController)).GetComponent<DoggyController>();
            // They walk between five places along the street.
            holder.locations = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                holder.locations[i] = Child("location" + i, npcs).transform;
                holder.locations[i].position = new Vector3(-15f + 7f * i, 0f, 6f);
            }
            return holder;
        }

        // The presentation panel: four/six (its parent's fourth child the singles sprite, fifth the run text), out
        // and celebration cards with the texts Presentation reads by index.
        static GameObject PresentationPanel(GameObject canvas)
        {
            GameObject panel = Child("presentationPanel", canvas);
            GameObject board = Child("board", panel);
            Presentation presentation = panel.AddComponent<Presentation>();
            presentation.fourSixGO = Child("fourSix", board, typeof(Image), typeof(Animator));
            presentation.outGo = Child("out", board);
            presentation.celebrationGO = Child("celebration", board);
            Child("singles", board, typeof(Image));
            Child("showRunText", board, typeof(Text), typeof(Animator));
            for (int i = 0; i < 4; i++)
            {
                GameObject row = Child("row" + i, presentation.outGo);
                for (int j = 0; j < 3; j++) Child("text" + j, row, typeof(Text));
            }
            GameObject card = Child("card", presentation.celebrationGO);
            for (int i = 0; i < 5; i++) Child("text" + i, card, typeof(Text));
            return panel;
        }

        static Text OutcomeText(GameObject canvas)
        {
            return Child("outcomeText", canvas, typeof(Text), typeof(Animator)).GetComponent<Text>();
        }

        // The third umpire's board: its first child holds the decision text and the red and green lights.
        static GameObject DecisionPanel(GameObject canvas)
        {
            GameObject panel = Panel("dicisionPanel", canvas);
            GameObject board = Child("board", panel);
            Child("decisionText", board, typeof(Text));
            Child("red", board, typeof(Image));
            Child("green", board, typeof(Image));
            return panel;
        }
    }
}
