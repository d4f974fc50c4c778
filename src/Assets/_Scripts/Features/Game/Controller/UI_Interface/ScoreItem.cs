/*
 * Fills one score row with a run number and that run's coin reward, starts a counting text effect
 * on the coin label, then fires the row's entry animation.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ScoreItem : MonoBehaviour
{
    public GameObject coinFragmentGo;
    public GameObject onlyCoinGo;

    public TextMeshProUGUI ballScoreText;
    public TextMeshProUGUI cointText, fragmentText;
    public TextMeshProUGUI onlyCoinText;
    public Image fragImage;

    RunReward runReward;
    public Animator animator;
    /// <summary>
    /// Hashed once so each SetTrigger call skips the string-to-ID lookup.
    /// </summary>
    private int ANIM_ENTRY = Animator.StringToHash("Entry");
    public void SetInfo(RunReward runReward, int run)
    {
        ballScoreText.text = run.ToString();
            onlyCoinGo.SetActive(true);
            onlyCoinText.GetComponent<TextEffect>().StartTextEffect(0, runReward.coinAmount, TextEffectType.INCREASE);
        ActiveEntry();

    }

    public void ActiveEntry()
    {
        animator.SetTrigger(ANIM_ENTRY);
    }

}
