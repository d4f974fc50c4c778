// The quick match (FieldSetUpSinglePlayer): the shared field, SimControllerSinglePlayer -> BattingMiniGameSinglePlayer
// with its four phases and the appeal as children 0-4, the minigame HUD and GollyUIControllerSinglePlayer.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        static void QuickMatch()
        {
            GameObject root = Field(typeof(BattingMiniGameSinglePlayer));
            MinigameUIController ui = MinigameUi();
            BattingMiniGameSinglePlayer minigame = root.GetComponent<BattingMiniGameSinglePlayer>();
            minigame.minigameUIController = ui;
            minigame.cameraManager = UnityEngine.Object.FindObjectOfType<CameraAnimationManager>();

            PhaseOneSinglePlayer one = Child("phaseOne", root, typeof(PhaseOneSinglePlayer)).GetComponent<PhaseOneSinglePlayer>();
            PhaseTwoSinglePlayer two = Child("phaseTwo", root, typeof(PhaseTwoSinglePlayer)).GetComponent<PhaseTwoSinglePlayer>();
            Child("phaseThree", root, typeof(PhaseThreeSinglePlayer));
            GameObject four = Child("phaseFour", root, typeof(FielderPseudoCutScene), typeof(PhaseFourSinglePlayer));
            AppealController appeal = Child("appealController", root, typeof(AppealController)).GetComponent<AppealController>();
            PhaseOneUi(one, ui);
            PhaseTwoUi(two, one, ui);
            PhaseFourUi(four.GetComponent<PhaseFourSinglePlayer>());
            AppealUi(appeal);

            SimControllerSinglePlayer sim = new GameObject("SimControllerSinglePlayer", typeof(SimControllerSinglePlayer)).GetComponent<SimControllerSinglePlayer>();
            sim.battingMinigame = minigame;
            sim.striker = GameObject.Find("batsman").GetComponent<InstantiateStriker>();
            sim.isBattingMinigame = true;

            GollyUIControllerSinglePlayer golly = new GameObject("GollyUIControllerSinglePlayer", typeof(GollyUIControllerSinglePlayer)).GetComponent<GollyUIControllerSinglePlayer>();
            golly.runText = Child("runText", golly.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            golly.ballText = new Text[6];
            for (int i = 0; i < 6; i++) golly.ballText[i] = Child("ballText" + i, golly.gameObject, typeof(Text)).GetComponent<Text>();
        }

        // The minigame's HUD (MinigameUIController): the special shot button's label is its first child.
        static MinigameUIController MinigameUi()
        {
            MinigameUIController ui = new GameObject("MinigameUIController", typeof(MinigameUIController)).GetComponent<MinigameUIController>();
            ui.SpecialShotButton = Child("SpecialShotButton", ui.gameObject, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            Child("label", ui.SpecialShotButton.gameObject, typeof(TextMeshProUGUI));
            ui.customFieldSetupController = Child("customFieldSetupController", ui.gameObject, typeof(Animator), typeof(CustomFieldSetupController)).GetComponent<CustomFieldSetupController>();
            return ui;
        }

        // Phase one's buttons: the field setup button's icon is its first child and its label its fifth.
        static void PhaseOneUi(PhaseOneSinglePlayer one, MinigameUIController ui)
        {
            one.minigameUi = ui;
            one.loftedBtn = Child("loftedBtn", ui.gameObject, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            one.changeFieldSetUp = Child("changeFieldSetUp", ui.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
            Child("icon", one.changeFieldSetUp.gameObject, typeof(Image));
            for (int i = 1; i < 4; i++) Child("part" + i, one.changeFieldSetUp.gameObject);
            Child("label", one.changeFieldSetUp.gameObject, typeof(Text));
            one.startBatting = Child("startBatting", ui.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
            one.countImage = Child("countImage", Child("countDown", ui.gameObject), typeof(Image)).GetComponent<Image>();
            one.countDownSprite = Sprites(3);
            one.bowlingInteractionObj = Child("bowlingInteraction", ui.gameObject);
            one.ballCollisionPlane = Child("ballCollisionPlane", ui.gameObject);
            GameObject npcs = new GameObject("NpcHolder");
            Child("npc1", npcs, typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent), typeof(NPCController));
            Child("npc2", npcs, typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent), typeof(NPCController));
            one.NpcHolder = npcs.AddComponent<NPCBehaviourController>();
        }

        // Phase two's sling: its camera and collider, the sling, its anchor and base, the rubber bands.
        static void PhaseTwoUi(PhaseTwoSinglePlayer two, PhaseOneSinglePlayer one, MinigameUIController ui)
        {
            GameObject sling = new GameObject("slingShot");
            two.slingShotCamera = SlingCamera(sling);
            two.sling = Child("sling", sling, typeof(Image)).transform;
            two.anchor = Child("anchor", sling).transform;
            two.anchor.position = SlingAnchor;
            // The base lies beside the anchor: a straight pull down aims the shot at 90 degrees.
            two.anchorBase = Child("anchorBase", sling).transform;
            two.anchorBase.position = SlingAnchor + new Vector3(100f, 0f, 0f);
            two.leftGulti = Child("leftGulti", sling, typeof(LineRenderer)).GetComponent<LineRenderer>();
            two.rightGulti = Child("rightGulti", sling, typeof(LineRenderer)).GetComponent<LineRenderer>();
            two.pullDownText = Child("pullDownText", ui.gameObject, typeof(Animator)).GetComponent<Animator>();
            two.loftedBtn = (RectTransform)one.loftedBtn.transform;
            two.minigameUIController = ui;
        }

        static void PhaseFourUi(PhaseFourSinglePlayer four)
        {
            four.presentationPanel = Child("presentationPanel", four.gameObject, typeof(Presentation));
            four.outcomeText = Child("outcomeText", four.gameObject, typeof(Text), typeof(Animator)).GetComponent<Text>();
        }

        // The decision panel's first child holds its text, then the red and green lights.
        static void AppealUi(AppealController appeal)
        {
            appeal.dicisionPanel = Child("dicisionPanel", appeal.gameObject);
            GameObject lights = Child("lights", appeal.dicisionPanel);
            Child("decisionText", lights, typeof(Text));
            Child("red", lights, typeof(Image));
            Child("green", lights, typeof(Image));
            appeal.outcomeText = Child("outcomeText", appeal.gameObject, typeof(Text), typeof(Animator)).GetComponent<Text>();
            appeal.striker = GameObject.Find("nonStriker").GetComponent<NewBatsman>();
            appeal.nonStriker = appeal.striker;
        }
    }
}
