/*
 * Breaks a window when a ball enters its trigger. The glass Animator switches from fixed to
 * broken, and a glass particle burst plays for two seconds. Hit sounds and an analytics event
 * fire, and a shared NPC feedback panel shows for 1.5 seconds with a random man, woman or cat
 * reaction. The panel parts are looked up from RunTimeData on each hit, and each timed step runs
 * in its own coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowHitNPCReaction : MonoBehaviour 
{
	Animator feedBackAnimator; 
    Animator animatorGlass;
	Transform npcFeedbackPanel;
	Image bgDark;
	Image npcDialogImage;
    public ParticleSystem glassFall;
	public Sprite dialogMan;
	public Sprite dialogWoman;
	public Sprite dialogCat;

    IAudioController audioController;


    /// <summary>
    /// Trigger names are hashed once here, so each SetTrigger call passes an int instead of a
    /// string.
    /// </summary>
    int MAN = Animator.StringToHash("man");
    int WOMAN = Animator.StringToHash("woman");
    int CAT = Animator.StringToHash("cat");
    int FIXED = Animator.StringToHash("fixed");
    int BROKEN = Animator.StringToHash("broken");
 
    void Start()
    {
        audioController = AudioController.GetAudioController();
        animatorGlass = GetComponent<Animator>();
        animatorGlass.SetTrigger(FIXED);
        glassFall.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider collision)
    {
        // Only colliders carrying a Ball component count; anything else passing through is
        // ignored.
        if( collision.GetComponent<Ball>() != null)
        {
            ReactToBallHit();
        }
    }

    void ReactToBallHit()
    {
        glassFall.gameObject.SetActive(true);
        glassFall.Play();
        animatorGlass.SetTrigger(BROKEN);
       
        NPCFeedbackPanelAction();
        StartCoroutine(DeactivateParticle());

        audioController.PlayObjectHitCommentary();     
        audioController.PlayBallHitGlass();
        AnalyticsManager.Controller().GlassBreak();
    }

  void GetFeedbackPanelComponents()
  {
    npcFeedbackPanel = RunTimeData.instance.NPCFeedbackPanel;
    bgDark = npcFeedbackPanel.GetComponent<Image>();
    // Depends on the panel layout: its second child holds the Animator, and that child's third
    // child holds the dialog Image.
    feedBackAnimator = npcFeedbackPanel.GetChild(1).GetComponent<Animator>();
    npcDialogImage = feedBackAnimator.transform.GetChild(2).GetComponent<Image>();
  }

  void NPCFeedbackPanelAction()
  {
    GetFeedbackPanelComponents();
    StartCoroutine(NPCFeedbackPanelActionRoutine());
  }

  IEnumerator NPCFeedbackPanelActionRoutine() 
  {
	  bgDark.enabled = true;
	  feedBackAnimator.gameObject.SetActive(true);
	  // The int overload yields 0, 1 or 2, one value per reaction.
	  int rand = Random.Range (0, 3);
	  if (rand == 0) 
	  {
		  feedBackAnimator.SetTrigger (MAN);
		  npcDialogImage.sprite = dialogMan;
	  } 
	  else if (rand == 1) 
	  {
		  feedBackAnimator.SetTrigger (WOMAN);
		  npcDialogImage.sprite = dialogWoman;
	  } 
	  else 
	  {
		  feedBackAnimator.SetTrigger (CAT);
		  npcDialogImage.sprite = dialogCat;
	  }

          yield return Waitings.WAIT_ONE_POINT_FIVE;
          bgDark.enabled = false;
		  feedBackAnimator.gameObject.SetActive(false);
	  }

    IEnumerator DeactivateParticle()
    {
         yield return Waitings.WAIT_TWO;
         glassFall.gameObject.SetActive(false);
    }
}
