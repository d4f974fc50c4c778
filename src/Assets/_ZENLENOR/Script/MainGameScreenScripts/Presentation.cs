/*
 * Drives the result overlays shown after each ball. These are the four and six banners with
 * particles, the out card with batsman and bowler figures, the celebration card, a single animated
 * sprite for run counts, and a text line for stacked ricochet runs. Awake finds every text and
 * image by fixed child indices under outGo, celebrationGO and fourSixGO's parent, so those
 * hierarchies must keep their order. ShowStackableRuns sets willShowStackableRuns, which then
 * suppresses ShowOne through ShowSixSprite. Reset hides the overlays but leaves that flag as it
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

public class Presentation : MonoBehaviour, IPresentation {
    public GameObject fourSixGO;
    public GameObject outGo;
    public GameObject celebrationGO;

    public Sprite noRunSprite;
    public Sprite oneSprite;
    public Sprite twoSprite;
    public Sprite threeSprite;
    public Sprite fourSprite;
    public Sprite sixSprite;

    public GameObject fourParticle;
    public GameObject sixParticle;
    public GameObject outParticle;

    Text playerName;
    Text runs;
    Text ballsFaced;
    Text bowler;
    Text four;
    Text six;
    Text bowlerInfo;

    Text celebrationPlayerName;
    Text numberSix;
    Text numberFour;
    Text totalRun;
    Text totalBall;
    Image singlesSprite;
    Text showRunText;
    Animator showRunTextAnimator;
    public Animator singlesSpriteAnim;
    /// <summary>
    /// Set and cleared only by ShowStackableRuns; while it is true, the single run sprites are not
    /// shown.
    /// </summary>
    private bool willShowStackableRuns;
    /// <summary>
    /// Counts the ricochet scores appended after the first one in the last ShowStackableRuns build.
    /// </summary>
    private int stackCount;
    private void Awake() {
        InitializeOutUI();
        InitializeCelebrationUI();
        // Children 3 and 4 of the banner's parent hold the run sprite image and the run text with
        // its animator.
        singlesSprite = fourSixGO.transform.parent.GetChild(3).GetComponent<Image>();
        showRunText = fourSixGO.transform.parent.GetChild(4).GetComponent<Text>();
        showRunTextAnimator = fourSixGO.transform.parent.GetChild(4).GetComponent<Animator>();
    }

    private void InitializeCelebrationUI() {
        celebrationPlayerName = celebrationGO.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        numberSix = celebrationGO.transform.GetChild(0).GetChild(1).GetComponent<Text>();
        numberFour = celebrationGO.transform.GetChild(0).GetChild(2).GetComponent<Text>();
        totalRun = celebrationGO.transform.GetChild(0).GetChild(3).GetComponent<Text>();
        totalBall = celebrationGO.transform.GetChild(0).GetChild(4).GetComponent<Text>();
    }

    private void InitializeOutUI() {
        playerName = outGo.transform.GetChild(2).GetChild(0).GetComponent<Text>();
        runs = outGo.transform.GetChild(2).GetChild(1).GetComponent<Text>();
        ballsFaced = outGo.transform.GetChild(2).GetChild(2).GetComponent<Text>();
        bowler = outGo.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        four = outGo.transform.GetChild(3).GetChild(1).GetComponent<Text>();
        six = outGo.transform.GetChild(3).GetChild(2).GetComponent<Text>();
        bowlerInfo = outGo.transform.GetChild(1).GetChild(1).GetComponent<Text>();
    }


    public void ShowFour() {
        fourSixGO.SetActive(true);
        fourParticle.SetActive(true);
    }

    public void ShowOut(Minigame.Batsman batsman, Minigame.Bowler bowler) {
        outGo.SetActive(true);

        playerName.text = batsman.name;
        runs.text = batsman.runTaken.ToString();
        // Balls faced are wrapped in parentheses, for example "(24)".
        ballsFaced.text = "(" + batsman.ballFaced + ")";

        this.bowler.text = bowler.name;
        four.text = batsman.four.ToString();
        six.text = batsman.six.ToString();
        // Bowler figures read wickets, then runs, for example "2 - 31".
        bowlerInfo.text = bowler.wicketTakens + " - " + bowler.runGiven;
        outParticle.SetActive(true);
    }

    public void ShowSix() {
        fourSixGO.SetActive(true);
        sixParticle.SetActive(true);
    }

    public void ShowOne() {
        // Skipped while a special shot is pressed or stacked runs are pending, so the stacked text
        // stays on screen.
        if(RunTimeData.instance.SpecialShotButtonPressed==false && !willShowStackableRuns)
        {
            singlesSprite.overrideSprite = oneSprite;
            singlesSpriteAnim.SetTrigger("show");
            showRunTextAnimator.SetTrigger("show");
        }
    }

    public void ShowTwo() {
        // Same gate as ShowOne; only the sprite differs.
        if (RunTimeData.instance.SpecialShotButtonPressed == false && !willShowStackableRuns)
        {
            singlesSprite.overrideSprite = twoSprite;
            singlesSpriteAnim.SetTrigger("show");
            showRunTextAnimator.SetTrigger("show");
        }
    }

    public void ShowThree() {
        if (RunTimeData.instance.SpecialShotButtonPressed == false && !willShowStackableRuns)
        {
            singlesSprite.overrideSprite = threeSprite;
            singlesSpriteAnim.SetTrigger("show");
            showRunTextAnimator.SetTrigger("show");
        }
    }

    public void ShowFourSprite() {
        if (RunTimeData.instance.SpecialShotButtonPressed == false && !willShowStackableRuns)
        {
            singlesSprite.overrideSprite = fourSprite;
            singlesSpriteAnim.SetTrigger("show");
            showRunTextAnimator.SetTrigger("show");
        }
    }

    public void ShowSixSprite() {
        if (RunTimeData.instance.SpecialShotButtonPressed == false && !willShowStackableRuns)
        {
            singlesSprite.overrideSprite = sixSprite;
            singlesSpriteAnim.SetTrigger("show");
            showRunTextAnimator.SetTrigger("show");
        }
    }

    public void ShowNoRun() {
        // Not gated like the other run sprites, and it clears the run text first.
        showRunText.text = string.Empty;
        singlesSprite.overrideSprite = noRunSprite;
        singlesSpriteAnim.SetTrigger("show");
    }

    public void ShowCelebration(Minigame.Batsman batsman) {
        celebrationGO.SetActive(true);
        celebrationPlayerName.text = batsman.name;
        numberSix.text = "6s : " + batsman.six;
        numberFour.text = "4s : " + batsman.four;
        // The asterisk after the total follows the cricket notation for a not-out score.
        totalRun.text = batsman.runTaken + "*";
        totalBall.text = "(" + batsman.ballFaced + ")";
    }

    public void Reset() {
        fourSixGO.SetActive(false);
        outGo.SetActive(false);
        celebrationGO.SetActive(false);
        fourParticle.SetActive(false);
        sixParticle.SetActive(false);
        outParticle.SetActive(false);
        
        // The run sprite and the run text are sent to their hidden states through animator
        // triggers rather than being deactivated.
        singlesSpriteAnim.SetTrigger("hidden");
        showRunTextAnimator.SetTrigger("hidden");
    }

    public void ShowStackableRuns(){
        // There are three cases. In PVP, the build runs for the local player's pressed and
        // available special shot, or for an opponent super stack reported by FirebaseManager.
        // Outside PVP, it runs only for the local special shot. The local cases spend both flags
        // afterwards; the opponent case does not.
        if (GameController.Controller().IsPVP){
            if (RunTimeData.instance.SpecialShotButtonPressed == true && GameController.Controller().IsSpecialShotAvailable == true){
                // Needs at least three scores. If the first score is positive, the text becomes
                // that score followed by " + n" for each later positive one, so 2, 0, 4 gives "2 +
                // 4" and stackCount 1. Later entries that are not positive are written back as 0
                // into the array read from the ball.
                int[] richochetScores = RunTimeData.instance.Ball.RichochetScores;
                string str = string.Empty;
                showRunText.text = string.Empty;
                stackCount = 0;
                for (int i = 0; i < 3;i++){
                    if (richochetScores[0] > 0)
                    {
                        willShowStackableRuns = true;
                        if(richochetScores[i]<=0){
                            richochetScores[i] = 0;
                        }
                        if(i==0){
                            str += richochetScores[i];
                        }
                        else if (richochetScores[i] > 0){
                            str = str + " + " + richochetScores[i];
                            stackCount++;
                        }
                    }
                    else{
                        // Reached on every pass when the first score is not positive, so the final
                        // text is empty and the flag is false.
                        showRunText.text = string.Empty;
                        willShowStackableRuns = false;
                    }
                }
                showRunText.text = str;
                showRunTextAnimator.SetTrigger("show");
                // Clearing both flags spends the special shot once its runs are shown.
                RunTimeData.instance.SpecialShotButtonPressed = false;
                GameController.Controller().IsSpecialShotAvailable = false;
            }else if (FirebaseManager.Controller().IsOpponentUseSuperStack()){
                // Same build as above, but the opponent's shot leaves the local special shot flags
                // untouched.
                int[] richochetScores = RunTimeData.instance.Ball.RichochetScores;
                string str = string.Empty;
                showRunText.text = string.Empty;
                stackCount = 0;
                for (int i = 0; i < 3;i++){
                    if (richochetScores[0] > 0)
                    {
                        willShowStackableRuns = true;
                        if(richochetScores[i]<=0){
                            richochetScores[i] = 0;
                        }
                        if(i==0){
                            str += richochetScores[i];
                        }
                        else if (richochetScores[i] > 0){
                            str = str + " + " + richochetScores[i];
                            stackCount++;
                        }
                    }
                    else{
                        showRunText.text = string.Empty;
                        willShowStackableRuns = false;
                    }
                }
                showRunText.text = str;
                showRunTextAnimator.SetTrigger("show");
            }
            else{
                showRunText.text = string.Empty;
                willShowStackableRuns = false;
            }
        }
        else if(RunTimeData.instance.SpecialShotButtonPressed==true && GameController.Controller().IsSpecialShotAvailable==true){
            // Outside PVP the build matches the local PVP case, including spending the special
            // shot.
            int[] richochetScores = RunTimeData.instance.Ball.RichochetScores;
            string str = string.Empty;
            showRunText.text = string.Empty;
            stackCount = 0;
            for (int i = 0; i < 3;i++){
                if (richochetScores[0] > 0)
                {
                    willShowStackableRuns = true;
                    if(richochetScores[i]<=0){
                        richochetScores[i] = 0;
                    }
                    if(i==0){
                        str += richochetScores[i];
                    }
                    else if (richochetScores[i] > 0){
                        str = str + " + " + richochetScores[i];
                        stackCount++;
                    }
                }
                else{
                    showRunText.text = string.Empty;
                    willShowStackableRuns = false;
                }
            }
            showRunText.text = str;
            showRunTextAnimator.SetTrigger("show");
            RunTimeData.instance.SpecialShotButtonPressed = false;
            GameController.Controller().IsSpecialShotAvailable = false;
        }
        else{
            // With no special shot in play, the text is cleared and the single run sprites can
            // show again.
            showRunText.text = string.Empty;
            willShowStackableRuns = false;
        }
    }

    public bool WillShowStackableRuns(){
        return willShowStackableRuns;
    }

    public bool StackSuccessful(){
        // True when at least one score after the first was positive: 3, 0, 0 gives false, and 3,
        // 1, 0 gives true.
        if(stackCount>=1){
            return true;
        }
        return false;
    }

}
