/*
 * Area panel with one area button. It records the last clicked area name, and on Enter it raises
 * the scene-change event only when that name is "AMJAD CLOCK". ActivateThisObject pushes the panel
 * onto the HUD and device back stacks. Either kind of back press fires the back event, waits, pops
 * both stacks and then disables the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class ShyletController : MonoBehaviour,IButtonClickUser,IHUDBackUser,IBackButtonSubscriber,IShadowUser
{
   public AreaBase amjadClock;
   public UnityEvent OnBackFromAreaEvent;
   public SceneChangingEvent OnSceneChangeEvent;

   private string currentSelectedArea;
   void Start()
   {
       amjadClock.Initiate(this);
   }

   public void ButtonClicked(string stringValue)
    {
        currentSelectedArea = stringValue;
    }

    public void ActivateThisObject()
    {
        this.gameObject.SetActive(true);
        HUD.Controller().PushBackSubscriber(this);
        BackButtonController.backController.AddSubscriber(this);
    }

    public void HudBackPressed()
    {
       StartCoroutine(BackRoutine());
    }
    IEnumerator BackRoutine()
    {
        OnBackFromAreaEvent.Invoke();
        yield return Waitings.WAIT_POINT_FIVE;
        HUD.Controller().PopBackSubscriber();
        BackButtonController.backController.PopBackButtonSubscriber();
        // The stacks are popped before this frame wait, so they are already updated when the
        // object disables itself and its coroutines stop.
        yield return Waitings.END_OF_FRAME;
        DeactivateThisGameobject();
    }
    void DeactivateThisGameobject()
    {
        this.gameObject.SetActive(false);
    }
     public void EnterButtonClicked()
    {
        switch(currentSelectedArea)
        {
            case "AMJAD CLOCK":
                Debug.Log("VINNOJOTO");
                OnSceneChangeEvent.Invoke(currentSelectedArea);
                break;
        }
    }
    public void BackPressed()
    {
        HudBackPressed();
    }
}
