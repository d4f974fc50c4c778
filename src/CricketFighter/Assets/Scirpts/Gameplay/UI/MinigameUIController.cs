/*
 * Drives the in-match HUD for the minigame: the score line, overs, striker and bowler, free-hit
 * badge, speed slider, timing meter, bat-hit particle and minimap. The latest Awake publishes
 * itself in a static field for other scripts. UpdateUIData is called once per ball and clears the
 * special-shot flag, which only a tap on the special-shot button sets again. The timing helpers
 * map a BallTimingState to a meter color and a text label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MinigameUIController : MonoBehaviour
{
    public static MinigameUIController uiController;

    public GameObject hud;
    public TextMeshProUGUI oppositionName;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI ballText;
    public TextMeshProUGUI strikerText;
    public TextMeshProUGUI bowlerText;
    public GameObject freeHit;
    public GameObject myTurnPanel;
    public Button SpecialShotButton;
    public CustomFieldSetupController customFieldSetupController;
    public GameObject speedSlider;
    public GameObject timingMeter;
    public Image timingStatus;
    public TextMeshProUGUI timingText;
    public ParticleSystem batHitParticle;
    public GameObject minimap;
    public bool isSpecialShotActive;

    void Awake()
    {
        uiController = this;
        // Unity raises onClick only while the button is interactable, so a tap sets the flag to
        // true.
        SpecialShotButton.onClick.AddListener(() => { isSpecialShotActive = SpecialShotButton.interactable; });
    }

    public void Initiate(string oppositionName, bool isBattingMinigame)
    {
        this.oppositionName.text = oppositionName;
        minimap.SetActive(true);
    }

    public void ActivateHUD(bool isMyTurn)
    {
        hud.SetActive(true);
        myTurnPanel.SetActive(isMyTurn);
    }

    public void UpdateUIData(MinigameUiInput uiData)
    {
        // Cleared each ball so that a special shot chosen earlier does not carry over.
        isSpecialShotActive = false;
        hud.SetActive(true);
        speedSlider.SetActive(true);
        // Shows runs and wickets as runs/wickets, for example 45/2.
        scoreText.text = uiData.inningsInfo.runCompleted + "/" + uiData.inningsInfo.wicketGone;
        // Overs are worked out from balls: 14 balls gives 14 / 6 = 2 and 14 % 6 = 2, shown as 2.2.
        ballText.text = (uiData.inningsInfo.ballPlayed / 6) + "." + (uiData.inningsInfo.ballPlayed % 6);
        // Reads like Name 23(15): runs, then balls faced in brackets.
        strikerText.text = uiData.striker.name + " " + uiData.striker.runTaken + "(" + uiData.striker.ballFaced + ")";
        bowlerText.text = uiData.bowler.name;
        freeHit.SetActive(uiData.isFreeHit);
    }

    public void disableMinigameUI()
    {
        hud.SetActive(false);
        disableSpeedSlider();
        DisappearTimingMeter();
    }

    public void disableSpeedSlider()
    {
        speedSlider.SetActive(false);
    }

    public void DisappearTimingMeter()
    {
        timingMeter.SetActive(false);
        // Clearing the text keeps an old result from showing when the meter reappears.
        timingText.text = "";
    }

    public void DisplayCurrentTimingStatus(BallTimingState timingState)
    {
        timingMeter.SetActive(true);
        // Only the color changes here; the label is set separately through ShowTimingText.
        timingStatus.color = GetTimingColor(timingState);
    }

    public void ShowTimingText(BallTimingState timingState)
    {
        timingText.text = GetTimingText(timingState);
    }

    public void playBatHitParticle(Vector3 position)
    {
        // The particle is moved to the passed world position before playing, so the burst appears
        // there.
        batHitParticle.transform.position = position;
        batHitParticle.Play();
    }

    public void WaitToDeactivateMinimap()
    {
        // The one-second delay runs as a coroutine on this object and stops if the object is
        // deactivated first.
        StartCoroutine(DeactivateMinimapRoutine());
    }

    public void DeactivateMinimap()
    {
        minimap.SetActive(false);
    }

    IEnumerator DeactivateMinimapRoutine()
    {
        yield return Waitings.WAIT_ONE;
        DeactivateMinimap();
    }

    Color GetTimingColor(BallTimingState timingState)
    {
        switch (timingState)
        {
            case BallTimingState.PERFECT: return Color.green;
            // Cyan for GOOD; the TOO_EARLY case below is orange.
            case BallTimingState.GOOD: return new Color(0f, 1f, 1f);
            case BallTimingState.EARLY: return Color.yellow;
            case BallTimingState.TOO_EARLY: return new Color(1f, 0.5f, 0f);
            case BallTimingState.NONE: return Color.white;
            // EARLY_MISS, MISS, BAD and any other state fall through to red.
            default: return Color.red;
        }
    }

    string GetTimingText(BallTimingState timingState)
    {
        switch (timingState)
        {
            case BallTimingState.PERFECT: return "PERFECT!";
            case BallTimingState.GOOD: return "GOOD";
            case BallTimingState.EARLY: return "EARLY";
            case BallTimingState.TOO_EARLY: return "TOO EARLY";
            case BallTimingState.EARLY_MISS: return "EARLY MISS";
            case BallTimingState.MISS: return "MISS";
            case BallTimingState.BAD: return "BAD";
            // NONE and any unlisted state give an empty label.
            default: return "";
        }
    }
}
