/*
 * Plays the coin-toss sequence and then loads the next scene, choosing the shown outcome from the
 * server turn state. Start triggers the entry animations and runs TossStart. TossStart waits 0.8
 * s, exits the background and plays the toss sound, waits another 1.2 s, then shows the batting or
 * bowling result.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;

public class TossController : MonoBehaviour
{
  public TextMeshProUGUI dcsnText;
  public Animator tossAnim;
  public Animator textAnim;
  public Animator tossWinCelebAnim;
  public Animator tossLossCelebAnim;
  public Animator bgAnim;
  public Image tossWin;
  public Image tossLoss;
  private IAudioController audioController;

  int ANIM_BATTING = Animator.StringToHash("bat");
  int ANIM_BOWLING = Animator.StringToHash("ball");
  int ANIM_ENTRY = Animator.StringToHash("entry");
  int ANIM_EXIT = Animator.StringToHash("Exit");

  private void Start()
  {
    audioController = AudioController.GetAudioController();
    tossAnim.SetTrigger(ANIM_ENTRY);
    bgAnim.SetTrigger(ANIM_ENTRY);

    StartCoroutine(TossStart());
  }

  private IEnumerator TossStart()
  {
    yield return new WaitForSeconds(0.8f);
    bgAnim.SetTrigger(ANIM_EXIT);
    audioController.PlayCommonSound(CommonSounds.CoinToss);
    yield return new WaitForSeconds(1.2f);

    // IsMyTurn decides the result: true shows the win art and the player batting first, false
    // shows the loss art with the opponent batting.
    if (GamesparksManager.SparkManager().IsMyTurn())
    {
      tossAnim.SetTrigger(ANIM_BATTING);
      tossWin.gameObject.SetActive(true);
      tossWinCelebAnim.gameObject.SetActive(true);
      tossWinCelebAnim.SetTrigger(ANIM_ENTRY);
      dcsnText.text = "You will Bat First";
      textAnim.SetTrigger(ANIM_ENTRY);
      yield return Waitings.WAIT_ONE;
      // The loading scene is requested WAIT_ONE after the result text appears; the celebration
      // object is switched off after that request.
      GameController.Controller().GoToLoadingScene();
      tossWinCelebAnim.gameObject.SetActive(false);
    }
    else
    {
      tossAnim.SetTrigger(ANIM_BOWLING);
      tossLoss.gameObject.SetActive(true);
      tossLossCelebAnim.gameObject.SetActive(true);
      tossLossCelebAnim.SetTrigger(ANIM_ENTRY);
      dcsnText.text = "Opponent will Bat First";
      textAnim.SetTrigger(ANIM_ENTRY);
      yield return Waitings.WAIT_ONE;
      GameController.Controller().GoToLoadingScene();
      tossLoss.gameObject.SetActive(false);
    }
  }
}
