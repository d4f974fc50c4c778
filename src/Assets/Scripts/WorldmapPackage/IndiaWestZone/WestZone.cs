/*
 * Spotlight overlay with Enter and Cancel buttons that serves whichever IShadowUser last called
 * SetUserController. SetUserController shows the spotlight, fires the given animator trigger and
 * re-enables Cancel. Enter forwards to the user. Both buttons then reset the animation and hide
 * the holder after short waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShadowController : MonoBehaviour
{
    public GameObject spotLightHolder;
    public Animator spotLightAnim;

    public Button enterButton;
    public Button cancelButton;


    private IShadowUser m_User;
   
   void Start()
   {
       enterButton.onClick.AddListener(()=>{
           // m_User is set only by SetUserController; pressing Enter before that call throws
           // NullReferenceException.
           m_User.EnterButtonClicked();
           StartCoroutine(DeactiveSpotlight());
       });

       cancelButton.onClick.AddListener(()=>{
           cancelButton.interactable = false;
           StartCoroutine(DeactiveSpotlight());
       });
   }

    IEnumerator DeactiveSpotlight()
    {
        yield return Waitings.WAIT_POINT_ONE;
        spotLightAnim.SetTrigger("default");
        yield return Waitings.WAIT_POINT_SEVEN;
        spotLightHolder.SetActive(false);
    }

    public void SetUserController(IShadowUser user,string animKey)
    {
        Debug.LogError("its hrere");
        m_User = user;
        spotLightHolder.SetActive(true);
        spotLightAnim.SetTrigger(animKey);
        cancelButton.interactable = true;
    }

}
