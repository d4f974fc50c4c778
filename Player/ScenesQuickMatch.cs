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
        /// <summary>
        /// Builds the quick match in a fixed order. The field root and HUD come first, then the
        /// five phase objects, then their UI. The sim controller is made only once the minigame
        /// exists, so its battingMinigame can be set, and the score HUD comes last. PhaseTwoUi
        /// reads phase one's loftedBtn, so PhaseOneUi has to run before it.
        /// </summary>
        static void QuickMatch()
        {
            // The GetComponent on the next lines finds the minigame only because the type passed
            // here is the one added to the root.
            GameObject root = Field(typeof(BattingMiniGameSinglePlayer));
            MinigameUIController ui = MinigameUi();
            BattingMiniGameSinglePlayer minigame = root.GetComponent<BattingMiniGameSinglePlayer>();
            minigame.minigameUIController = ui;
            // FindObjectOfType returns the first active CameraAnimationManager it finds. If none
            // exists yet when this runs, cameraManager is left null.
            minigame.cameraManager = UnityEngine.Object.FindObjectOfType<CameraAnimationManager>();

            // The call order here fixes the sibling order: phaseOne, phaseTwo, phaseThree,
            // phaseFour, appealController. Moving a call changes which index each phase sits at.
            PhaseOneSinglePlayer one = Child("phaseOne", root, typeof(PhaseOneSinglePlayer)).GetComponent<PhaseOneSinglePlayer>();
            PhaseTwoSinglePlayer two = Child("phaseTwo", root, typeof(PhaseTwoSinglePlayer)).GetComponent<PhaseTwoSinglePlayer>();
            // Phase three keeps no reference, and none of the UI helpers below touch it.
            Child("phaseThree", root, typeof(PhaseThreeSinglePlayer));
            // Phase four and the appeal wait hidden until the minigame shows them.
            GameObject four = Panel("phaseFour", root);
            // Both components go on the same object, so the GetComponent on four further down
            // finds phase four there.
            four.AddComponent<FielderPseudoCutScene>();
            four.AddComponent<PhaseFourSinglePlayer>();
            AppealController appeal = Hidden<AppealController>("appealController", root);
            // Every phase UI helper hangs its widgets on the shared HUD object `ui`, not on the
            // phase objects.
            PhaseOneUi(one, ui);
            PhaseTwoUi(two, one, ui);
            PhaseFourUi(four.GetComponent<PhaseFourSinglePlayer>());
            AppealUi(appeal);

            // The sim controller sits on its own top-level object, apart from the field root.
            SimControllerSinglePlayer sim = new GameObject("SimControllerSinglePlayer", typeof(SimControllerSinglePlayer)).GetComponent<SimControllerSinglePlayer>();
            sim.battingMinigame = minigame;
            // GameObject.Find returns null when no active object is named batsman, and the
            // GetComponent call then throws a NullReferenceException.
            sim.striker = GameObject.Find("batsman").GetComponent<InstantiateStriker>();
            // The IK solver is another top-level object, and it is attached to the striker only
            // after the striker has been found.
            sim.striker.iksolver = new GameObject("batsmanIk", typeof(BatsmanIkSolver)).GetComponent<BatsmanIkSolver>();
            sim.isBattingMinigame = true;

            GollyUIControllerSinglePlayer golly = new GameObject("GollyUIControllerSinglePlayer", typeof(GollyUIControllerSinglePlayer)).GetComponent<GollyUIControllerSinglePlayer>();
            golly.runText = Child("runText", golly.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            // Six ball texts, indexed 0 to 5 and named ballText0 to ballText5, one for each ball
            // of the six-ball match.
            golly.ballText = new Text[6];
            for (int i = 0; i < 6; i++) golly.ballText[i] = Child("ballText" + i, golly.gameObject, typeof(Text)).GetComponent<Text>();
        }

        // The minigame's HUD (MinigameUIController): the special shot button's label is its first child.
        static MinigameUIController MinigameUi()
        {
            // Every other quick match widget is created as a child of this object.
            MinigameUIController ui = new GameObject("MinigameUIController", typeof(MinigameUIController)).GetComponent<MinigameUIController>();
            ui.SpecialShotButton = Child("SpecialShotButton", ui.gameObject, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            Child("label", ui.SpecialShotButton.gameObject, typeof(TextMeshProUGUI));
            // The custom field setup panel is built under the HUD object too.
            ui.customFieldSetupController = CustomFieldSetup(ui.gameObject);
            return ui;
        }

        // Phase one's buttons: the field setup button's icon is its first child and its label its fifth.
        static void PhaseOneUi(PhaseOneSinglePlayer one, MinigameUIController ui)
        {
            // The Child calls below append to the HUD in order: loftedBtn, changeFieldSetUp,
            // startBatting, countDown, and so on.
            one.minigameUi = ui;
            one.loftedBtn = Child("loftedBtn", ui.gameObject, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            one.changeFieldSetUp = Child("changeFieldSetUp", ui.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
            Child("icon", one.changeFieldSetUp.gameObject, typeof(Image));
            // Three filler children, part1 to part3, come between the icon and the label. The icon
            // is first, the parts are second to fourth, and so the label lands fifth.
            for (int i = 1; i < 4; i++) Child("part" + i, one.changeFieldSetUp.gameObject);
            Child("label", one.changeFieldSetUp.gameObject, typeof(Text));
            one.startBatting = Child("startBatting", ui.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
            // countDown is an empty container, and the count image sits inside it. Three countdown
            // sprites are supplied.
            one.countImage = Child("countImage", Child("countDown", ui.gameObject), typeof(Image)).GetComponent<Image>();
            one.countDownSprite = Sprites(3);
            one.bowlingInteractionObj = Child("bowlingInteraction", ui.gameObject);
            one.bowlingQualityMeter = Hidden<BowlingQualityMeter>("bowlingQualityMeter", ui.gameObject);
            // The scene leaves phase one's PvP driver unset: it holds none that would run.
            one.testSimV2 = Hidden<TestSim_GM>("testSimV2", one.gameObject);
            one.ballCollisionPlane = Child("ballCollisionPlane", ui.gameObject);
            GameObject npcs = new GameObject("NpcHolder");
            // Two passers-by, each with an Animator, a NavMeshAgent and an NPCController, go under
            // the holder before its behaviour controller is added.
            Child("npc1", npcs, typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent), typeof(NPCController));
            Child("npc2", npcs, typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent), typeof(NPCController));
            one.NpcHolder = npcs.AddComponent<NPCBehaviourController>();
            // The passers-by walk between five places along the street.
            one.NpcHolder.locations = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                one.NpcHolder.locations[i] = Child("location" + i, npcs).transform;
                // x = -15 + 7i puts the five locations at x = -15, -8, -1, 6 and 13. Each is at y
                // = 0 and z = 6.
                one.NpcHolder.locations[i].position = new Vector3(-15f + 7f * i, 0f, 6f);
            }
        }

        // Phase two's sling: its camera and collider, the sling, its anchor and base, the rubber bands.
        static void PhaseTwoUi(PhaseTwoSinglePlayer two, PhaseOneSinglePlayer one, MinigameUIController ui)
        {
            // SlingShot fills six of phase two's fields at once through out parameters.
            SlingShot(out two.slingShotCamera, out two.sling, out two.anchor, out two.anchorBase, out two.leftGulti, out two.rightGulti);
            two.pullDownText = Child("pullDownText", ui.gameObject, typeof(Animator)).GetComponent<Animator>();
            // The explicit cast throws an InvalidCastException if the button's transform is not a
            // RectTransform.
            two.loftedBtn = (RectTransform)one.loftedBtn.transform;
            two.minigameUIController = ui;
        }

        /// <summary>
        /// Builds phase four's presentation panel: an out card, a celebration card, the runs row
        /// and the outcome text.
        /// </summary>
        static void PhaseFourUi(PhaseFourSinglePlayer four)
        {
            four.presentationPanel = Child("presentationPanel", four.gameObject);
            Presentation presentation = four.presentationPanel.AddComponent<Presentation>();
            // The out card: the bowler's texts, the batsman's texts, the four and six counts.
            presentation.outGo = Panel("outGo", four.presentationPanel);
            Child("title", presentation.outGo);
            // This makes three children all named "texts", holding 2, 3 and 3 Text children
            // (text0, text1, then text0 to text2 twice). That is eight texts in all. Only their
            // sibling order tells the groups apart, since they share a name.
            foreach (int count in new[] { 2, 3, 3 })
            {
                GameObject texts = Child("texts", presentation.outGo);
                for (int i = 0; i < count; i++) Child("text" + i, texts, typeof(Text));
            }
            presentation.celebrationGO = Panel("celebrationGO", four.presentationPanel);
            GameObject card = Child("card", presentation.celebrationGO);
            // The celebration card holds five texts, text0 to text4.
            for (int i = 0; i < 5; i++) Child("text" + i, card, typeof(Text));
            // The four/six sign, then beside it the singles' sprite (fourth) and run text (fifth).
            GameObject runs = Child("runs", four.presentationPanel);
            presentation.fourSixGO = Panel("fourSixGO", runs);
            // fourSixGO is the first child of runs, and part1 and part2 are the second and third.
            // That pushes singlesSprite to fourth and showRunText to fifth.
            for (int i = 1; i < 3; i++) Child("part" + i, runs);
            Child("singlesSprite", runs, typeof(Image), typeof(Animator));
            Child("showRunText", runs, typeof(Text), typeof(Animator));
            four.outcomeText = Child("outcomeText", four.gameObject, typeof(Text), typeof(Animator)).GetComponent<Text>();
        }

        // The decision panel's first child holds its text, then the red and green lights.
        static void AppealUi(AppealController appeal)
        {
            // The decision panel and the outcome text are both children of the appeal object.
            appeal.dicisionPanel = Child("dicisionPanel", appeal.gameObject);
            GameObject lights = Child("lights", appeal.dicisionPanel);
            Child("decisionText", lights, typeof(Text));
            Child("red", lights, typeof(Image));
            Child("green", lights, typeof(Image));
            appeal.outcomeText = Child("outcomeText", appeal.gameObject, typeof(Text), typeof(Animator)).GetComponent<Text>();
            // Find returns null if no active object is named nonStriker, and GetComponent then
            // throws. Both appeal fields refer to the one NewBatsman found there.
            appeal.striker = GameObject.Find("nonStriker").GetComponent<NewBatsman>();
            appeal.nonStriker = appeal.striker;
        }

        // The quick match's end panel (EndPanelSinglePlayer), hidden until EndSceneController shows it: a score item
        // for each of the six balls, whose coin text counts up.
        public static EndPanelSinglePlayer QuickMatchEnd(GameObject parent)
        {
            // The panel is built under the caller-supplied parent and returned so the caller can
            // keep it.
            GameObject panel = Panel("endPanelSinglePlayer", parent);
            EndPanelSinglePlayer end = panel.AddComponent<EndPanelSinglePlayer>();
            end.quitButton = Child("quitButton", panel, typeof(Image), typeof(Button)).GetComponent<Button>();
            end.scoreItem = new List<ScoreItem>();
            for (int i = 0; i < 6; i++)
            {
                // Score items are added to the list in creation order, so list index i is the item
                // named scoreItem{i}.
                ScoreItem item = Child("scoreItem" + i, panel, typeof(Animator), typeof(ScoreItem)).GetComponent<ScoreItem>();
                item.onlyCoinGo = Panel("onlyCoinGo", item.gameObject);
                // The coin text carries its own Animator and a TextEffect beside the
                // TextMeshProUGUI.
                item.onlyCoinText = Child("onlyCoinText", item.onlyCoinGo, typeof(TextMeshProUGUI), typeof(Animator), typeof(TextEffect)).GetComponent<TextMeshProUGUI>();
                end.scoreItem.Add(item);
            }
            // The reward object is one more panel after the six score items.
            end.rewardGameobject = Panel("rewardGameobject", panel);
            return end;
        }
    }
}
