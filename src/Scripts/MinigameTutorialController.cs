/*
 * Runs a paused, step-by-step tutorial overlay for a batting-then-bowling minigame. Other
 * components call its public hooks (ball start, sling start and end, four, six, stack completed,
 * bowling steps). Each hook usually freezes play with Time.timeScale 0, shows a dialogue line and
 * may flash a coins label. One tap-to-continue button is rewired as the tutorial advances, so its
 * current listener decides what the next tap does, and ContinueButtonDefaultListener restores
 * plain resuming. Latching bool flags keep most messages to a single showing and track the four,
 * six and stack objectives shown in the checkbox panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MinigameTutorialController : MonoBehaviour {

    private const string msg1 = "Hey buddy! It's time to learn how to be a Goli Cricket hero!";
    private const string msg2 = "Pull the <color=#AC5200FF> Slingshot back</color> to increase your shot strength. Move the pointer <color=#AC5200FF> left </color> and <color=#AC5200FF> right </color> to select direction and release to play the shot";
    private const string msg3 = "Great shot mate! Looks like you are ready to move on to the next step";
    private const string msg4 = "Now it's time to score big runs. See if you can hit a 4. Aim for a medium powered shot";
    private const string msg5 = "Now that's what I call a four! Great job champ!";
    private const string msg6 = "Hitting 6's isn't very easy. Only the pros can pull it off. Are you one of them?";
    private const string msg7 = "Whoa, that ball went far. Looks like you have what it takes to be a pro!";
    private const string msg8 = "You have one more trick up your sleeve -- Super Stack Advantage. Tap on the button to activate Super Stack.";
    private const string msg9 = "Tap and try to aim your shot towards the sides so it bounces off walls and adds those runs. This could be your game changer!";
    private const string msg10 = "Great stack shot mate! Lets move on to bowling";
    private const string msg11 = "The pitch is divided into 3 lengths: Short, Good and Full. Select your length and ball drop point.";
    private const string msg12 = "Now pull back the ball and move it left or right to adjust diretion and speed";
    private const string msg13 = "Alright champ it's time to hit the streets and prove yourself. Go get 'em tiger!";
    private const string msg14 = "Why not try a different length and power see what happens?";
    private const string msg15 = "Looks like you got the hang of it. Practice a few more balls. If you can take a wicket or two then you'll earn some extra coins";
    private const string msg16 = "Alright champ it's time to hit the streets and prove yourself. Go get 'em tiger!";
    private const string endMsg = "Let's get started!";

    /// <summary>
    /// Cached in Awake from this object; ShowMessage fires its "entry" trigger and
    /// ResetTutorialPanel its "default" trigger.
    /// </summary>
    private Animator tutorialPanelAnimator;

    private int ballCounting;

    public TextMeshProUGUI dialogueText;
    public Animator handAnim;
    public Button tapToContinueButton;
    public Button gotoBowlingButton;
    public Button keepBattingButton;
    public Button endTutorialButton;
    public GameObject checkBoxPanel;
    public Sprite checkedSprite;
    public Sprite unCheckedSprite;
    public Image checkBoxFour;
    public Image checkBoxSix;
    public Image checkBoxStack;
    public Animator superStackButtonAnim;

    /// <summary>
    /// Started and Done pairs stop a step repeating: SlingTutorialStart acts only while both sling
    /// flags are false, and ResetSlingTutorial clears them.
    /// </summary>
    private bool slingTutorialDone;
    private bool slingTutorialStarted;
    private bool scoredFour;
    private bool scoredSix;
    private bool stackComplete;
    private bool goodBallMSGDone;
    private bool bowlingFiveDone;
    private bool fourMessageDone;
    private bool sixMessageDone;
    /// <summary>
    /// Makes BowlingThree pass over its first qualifying call, so msg13 appears on the second one.
    /// </summary>
    private bool oneBallGapDone;
    /// <summary>
    /// These latch a checkbox: once set, UpdateCheckBoxPanel keeps firing "done" for that box.
    /// </summary>
    private bool scoredFourDone;
    private bool scoredSixDone;
    private bool scoredStackDone;

    public TestSim_Tutorial testSim;
    public BattingMinigameTutorial battingMinigame;
    public SlingShotBowlingController bowlingController;
    public TextMeshProUGUI getCoinsText;
    private Animator getCoinsTextAnimator;

    public Color32 bgColorEnd;
    public Color32 bgColorCommon;
    public Color32 bgColorOff;

    public bool StackComplete {
        set { stackComplete = value; }
        get { return stackComplete; }
    }

    /// <summary>
    /// Runs before Start, so the animators are cached before any button handler or ShowGetCoinsText
    /// needs them; getCoinsText must carry an Animator.
    /// </summary>
    void Awake()
    {
        tutorialPanelAnimator = GetComponent<Animator>();
        getCoinsTextAnimator = getCoinsText.GetComponent<Animator>();
    }

    /// <summary>
    /// Registers the initial button handlers; later steps call RemoveAllListeners on
    /// tapToContinueButton, which discards the handler added here.
    /// </summary>
    void Start () {
        tapToContinueButton.onClick.AddListener(() => {
            // Most steps pause at timeScale 0, so each exit handler restores normal speed before
            // doing anything else.
            Time.timeScale = 1f;
            DisableContinueButton();
            ResetTutorialPanel();
        });

        gotoBowlingButton.onClick.AddListener(() => {
            Time.timeScale = 1f;
            gotoBowlingButton.gameObject.SetActive(false);
            testSim.ChangeToBowling();
            DisableContinueButton();
            ResetTutorialPanel();
        });

        // Logs a skip to analytics, yet, like the end button, still marks the current game as won
        // before returning home.
        keepBattingButton.onClick.AddListener(() => {
            AnalyticsManager.Controller().TutorialSkip();
            FirebaseAnalytics.Controller().TutorialSkip();
            Time.timeScale = 1f;
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = true;
            GameController.Controller().GoToHomeScene();
        });

        endTutorialButton.onClick.AddListener(()=> {
            AnalyticsManager.Controller().TutorialCompleted();
            FacebookManager.Controller().TutorialCompleted();
            FirebaseAnalytics.Controller().TutorialCompleted();
            Time.timeScale = 1f;
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = true;
            GameController.Controller().GoToHomeScene();
        });
        // The overlay starts with no continue button, hand or checkbox panel until a hook shows
        // them.
        DisableContinueButton();
        DisableHandAnimation();
        DisableCheckBoxPanel();
    }

    void Update () {
    }

    public void IntroMinigameTutorial() {
        Time.timeScale = 0;
        ShowMessage(msg1);

        EnableContinueButton();
    }

    /// <summary>
    /// Example traces: ball 0 shows the intro. With ball 3 and the stack still undone,
    /// SuperStackAvailable (which reads the UI ball count, not this parameter) chooses BallThree.
    /// The later checks run regardless: ball 5 also switches to bowling and then goes home as a won
    /// game.
    /// </summary>
    public void MinigameTutorialBallByBall(int ball) {
        if (ball == 0) {
            IntroMinigameTutorial();
        } else if(ball >= 1 && SuperStackAvailable() && !stackComplete) {
            BallThree();
        } else {
            if (ball == 1) {
                BallOne();
            } else if (ball == 2) {
                BallTwo();
            }
        }
        
        if (ball > 3) {
            testSim.ChangeToBowling();
        }
        if (ball > 4) {
            Time.timeScale = 1f;
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = true;
            GameController.Controller().GoToHomeScene();
        }

        // Past the UI's ball 2 with no stack shot yet, the UI is told the objective is incomplete;
        // the logs show the ball count before and after that call.
        if (GollyUIController.gollyUIController.Ball > 2 && !stackComplete)
        {
            Debug.Log("#current ball: " + GollyUIController.gollyUIController.Ball);
            GollyUIController.gollyUIController.BallObjectiveNotComplete();
            Debug.Log("#after ball: " + GollyUIController.gollyUIController.Ball);
        }
    }

    public void SlingTutorialStart() {
        if (!slingTutorialDone && !slingTutorialStarted) {
            Time.timeScale = 0;
            DisableContinueButton();
            ShowMessage(msg2);
            EnableHandAnimation();
            slingTutorialStarted = true;
        }
    }

    /// <summary>
    /// The flag is set outside the guard, so only the first call shows msg3 and the 50-coin label.
    /// </summary>
    public void SlingTutorialEnd() {
        if (!slingTutorialDone)
        {
            Time.timeScale = 0;
            EnableContinueButton();
            ShowMessage(msg3);
            ShowGetCoinsText(50);
            DisableHandAnimation();
        }

        slingTutorialDone = true;
    }

    private void BallOne() {
    }

    private void BallTwo() {
    }

    /// <summary>
    /// Swaps the continue handler so the tap leads to BallThreeSecond instead of resuming; clearing
    /// first stops an older handler from also firing.
    /// </summary>
    private void BallThree() {
        battingMinigame.SpecialShotReActivate();
        Time.timeScale = 0;
        EnableContinueButton();
        ShowMessage(msg8);
        tapToContinueButton.onClick.RemoveAllListeners();
        tapToContinueButton.onClick.AddListener(() => {
            BallThreeSecond();
        });
    }

    private void BallThreeSecond()
    {
        Time.timeScale = 0;
        EnableContinueButton();
        ShowMessage(msg9);
        tapToContinueButton.onClick.RemoveAllListeners();
        tapToContinueButton.onClick.AddListener(() => {
            // Resumes at 0.2 speed, slow motion for aiming the stack shot, and bounces the super
            // stack button as a cue.
            Time.timeScale = 0.2f;
            DisableContinueButton();
            ResetTutorialPanel();
            superStackButtonAnim.SetTrigger("bounce");
        });
    }

    /// <summary>
    /// The guard relies on StackCompleted calling this before it sets stackComplete; the bowling
    /// button, not the continue button, is offered here.
    /// </summary>
    public void ShowMessageOnStackComplete() {
        if (!stackComplete) {
            Time.timeScale = 0;
            ShowMessage(msg10);
            gotoBowlingButton.gameObject.SetActive(true);
            ShowGetCoinsText(100);
        }
    }

    public void ShowMessageOnFour() {
    }

    public void ShowMessageOnSix() {
    }

    /// <summary>
    /// Blocks both input sources while explaining, and chains the next tap to BowlingTwo.
    /// </summary>
    public void BowlingOne() {
        testSim.InputAvailable = false;
        Time.timeScale = 0;

        tapToContinueButton.onClick.RemoveAllListeners();
        tapToContinueButton.onClick.AddListener(() => {
            BowlingTwo();
        });
        DisableCheckBoxPanel();
        EnableContinueButton();
        ShowMessage(msg11);
        bowlingController.InputAvailable = false;
    }

    private void BowlingTwo()
    {
        Time.timeScale = 0;
        EnableHandAnimation();
        EnableContinueButton();
        ShowMessage(msg12);
        tapToContinueButton.onClick.RemoveAllListeners();
        // The last tap re-enables input and reinstalls the default handler, so later messages
        // resume at full speed, while this first delivery runs at 0.1 speed.
        tapToContinueButton.onClick.AddListener(() => {
            DisableContinueButton();
            ResetTutorialPanel();
            DisableHandAnimation();
            testSim.InputAvailable = true;
            ContinueButtonDefaultListener();
            Time.timeScale = 0.1f;
            bowlingController.InputAvailable = true;
        });
    }

    /// <summary>
    /// Acts only when testSim.SetTurnMine is false. Trace: first call sets oneBallGapDone; second
    /// shows msg13, the end button and 100 coins; third reaches BowlingFive.
    /// </summary>
    public void BowlingThree()
    {
        if (!goodBallMSGDone && !bowlingFiveDone && !testSim.SetTurnMine) {
            if (oneBallGapDone) {
                Time.timeScale = 0;
                ShowMessage(msg13);
                endTutorialButton.gameObject.SetActive(true);
                ShowGetCoinsText(100);
                goodBallMSGDone = true;
            }
            oneBallGapDone = true;
        } else if(goodBallMSGDone && !bowlingFiveDone && !testSim.SetTurnMine) {
            BowlingFive();
        }
    }

    public void BowlingFour() {
        Time.timeScale = 0;
        EnableContinueButton();
        ShowMessage(msg14);
    }

    /// <summary>
    /// Shows msg15 and 100 coins once, however often BowlingThree calls it.
    /// </summary>
    public void BowlingFive() {
        if(!bowlingFiveDone) {
            Time.timeScale = 0;
            EnableContinueButton();
            ShowMessage(msg15);
            ShowGetCoinsText(100);
            bowlingFiveDone = true;
        }
    }

    /// <summary>
    /// Copies the wicket count to GameController before leaving, then makes the next tap go home as
    /// a won game.
    /// </summary>
    public void TutorialEndMessage() {
        GetComponent<Image>().color = bgColorEnd;
        GameController.Controller().GetTutorialWicketTaken = battingMinigame.GetTutorialWicketTaken;
        Debug.Log("Wicket taken: "+GameController.Controller().GetTutorialWicketTaken + "/" + battingMinigame.GetTutorialWicketTaken);
        Time.timeScale = 0;

        tapToContinueButton.onClick.RemoveAllListeners();
        tapToContinueButton.onClick.AddListener(() => {
            Time.timeScale = 1f;
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = true;
            GameController.Controller().GoToHomeScene();
        });
        // Relabels the continue button through its first child's text component.
        tapToContinueButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = endMsg;

        EnableContinueButton();
        ShowMessage(msg16);
    }

    private void EnableContinueButton() {
        tapToContinueButton.gameObject.SetActive(true);
    }

    private void DisableContinueButton() {
        tapToContinueButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counterpart of ShowMessage: switches to the off colour and plays the panel's hide trigger.
    /// </summary>
    public void ResetTutorialPanel() {
        GetComponent<Image>().color = bgColorOff;
        tutorialPanelAnimator.SetTrigger("default");
    }

    public void DisableHandAnimation() {
        handAnim.gameObject.SetActive(false);
    }

    private void EnableHandAnimation() {
        handAnim.gameObject.SetActive(true);
    }

    /// <summary>
    /// Every message sets the common background colour and replays the entry animation.
    /// </summary>
    private void ShowMessage(string msg) {
        dialogueText.text = msg;
        GetComponent<Image>().color = bgColorCommon;
        tutorialPanelAnimator.SetTrigger("entry");
    }

    /// <summary>
    /// A four counts only once the UI ball count reaches 1, so a boundary on ball 0 does not tick
    /// the box.
    /// </summary>
    public void FourScored() {
        if(GollyUIController.gollyUIController.Ball >= 1)
            scoredFour = true;
        UpdateCheckBoxPanel();
        ShowMessageOnFour();
    }

    public void SixScored() {
        if(GollyUIController.gollyUIController.Ball >= 1)
            scoredSix = true;
        UpdateCheckBoxPanel();
        ShowMessageOnSix();
    }

    /// <summary>
    /// Order matters: the message check reads stackComplete before it is set true here.
    /// </summary>
    public void StackCompleted() {
        ShowMessageOnStackComplete();
        stackComplete = true;
        UpdateCheckBoxPanel();
    }

    public void DisableCheckBoxPanel() {
        checkBoxPanel.SetActive(false);
    }

    public void EnableCheckBoxPanel() {
        checkBoxPanel.SetActive(true);
    }

    /// <summary>
    /// Each box gets "done" once its flag is set, then stays done through the latch; otherwise it
    /// gets "default". The triggers are re-sent on every call.
    /// </summary>
    public void UpdateCheckBoxPanel() {
        if (!scoredFourDone) {
            if (scoredFour) {
                checkBoxFour.GetComponent<Animator>().SetTrigger("done");
                scoredFourDone = true;
            } else {
                checkBoxFour.GetComponent<Animator>().SetTrigger("default");
            }
        } else {
            checkBoxFour.GetComponent<Animator>().SetTrigger("done");
        }

        if(!scoredSixDone) {
            if (scoredSix) {
                checkBoxSix.GetComponent<Animator>().SetTrigger("done");
                scoredSixDone = true;
            } else {
                checkBoxSix.GetComponent<Animator>().SetTrigger("default");
            }
        } else {
            checkBoxSix.GetComponent<Animator>().SetTrigger("done");
        }

        if (!scoredStackDone)
        {
            if (stackComplete)
            {
                checkBoxStack.GetComponent<Animator>().SetTrigger("done");
                scoredStackDone = true;
            }
            else
            {
                checkBoxStack.GetComponent<Animator>().SetTrigger("default");
            }
        }
        else
        {
            checkBoxStack.GetComponent<Animator>().SetTrigger("done");
        }
    }

    /// <summary>
    /// After UI ball 2 with neither a four nor a six, the count is stepped back, for example 3 to
    /// 2. High contact is set only when a four exists without a six, so testSim receives false in
    /// every other case.
    /// </summary>
    public void TutorialScoreCompletionCheck() {
        if (GollyUIController.gollyUIController.Ball > 2)
        {
            if (!scoredFour && !scoredSix)
            {
                Debug.Log("tutorial score 4 6 not completed");
                GollyUIController.gollyUIController.Ball = GollyUIController.gollyUIController.Ball - 1;
            }

            if (scoredFour && !scoredSix)
            {
                testSim.SetPlayerContactHigh(true);
            }
            else {
                testSim.SetPlayerContactHigh(false);
            }
        }
    }

    /// <summary>
    /// True only when the UI ball count is at least 1 and no stack shot has completed yet.
    /// </summary>
    public bool SuperStackAvailable() {
        bool ss = false;
        if (GollyUIController.gollyUIController.Ball >= 1 && !stackComplete) { 
            ss = true;
        } else {
            ss = false;
        }
        Debug.Log("supet stack availability: " + ss);
        return ss;
    }

    public void ResetSlingTutorial() {
        slingTutorialDone = false;
        slingTutorialStarted = false;
    }

    /// <summary>
    /// Plain resume handler: full speed, hide the button, reset the panel.
    /// </summary>
    public void ContinueButtonDefaultListener() {
        tapToContinueButton.onClick.RemoveAllListeners();
        tapToContinueButton.onClick.AddListener(()=> {
            Time.timeScale = 1f;
            DisableContinueButton();
            ResetTutorialPanel();
        });
    }

    /// <summary>
    /// Only displays a label, for example 50 becomes "+50", and plays its "show" animation.
    /// </summary>
    private void ShowGetCoinsText(int coins) {
        getCoinsText.text = "+" + coins;
        getCoinsTextAnimator.SetTrigger("show");
    }
}
