/*
 * Area panel for the west zone's three area buttons. It records the last reported area name, and
 * on Enter it raises the scene-change event when that name is "AMERFORT", "GATEOFINDIA" or
 * "SHOMNATHTEMPLE". Activation pushes it onto the HUD back stack only. A HUD back fires the back
 * event, waits, pops that stack and disables the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class IndiaWestAreaController : MonoBehaviour,IButtonClickUser,IHUDBackUser,IShadowUser
{
    public AreaBase amerFort;
    public AreaBase somnathTemple;
    public AreaBase gatewayIndia;

    string currentSelectedArea;

    public SceneChangingEvent OnSceneChangeEvent;
    public UnityEvent OnBackFromAreaEvent;

    void Start()
    {
        amerFort.Initiate(this);
        somnathTemple.Initiate(this);
        gatewayIndia.Initiate(this);
        
    }
    public void ButtonClicked(string stringValue)
    {
        currentSelectedArea = stringValue;
    }

    void DeactivateThisGameobject()
    {
        this.gameObject.SetActive(false);
    }
    public void EnterButtonClicked()
    {
        // Each case must equal the areaName its area script sets in Start; any other value,
        // including null before the first click, does nothing.
        switch(currentSelectedArea)
        {
            case "AMERFORT":
                Debug.Log("amer");
                OnSceneChangeEvent.Invoke(currentSelectedArea);
                break;
            case "GATEOFINDIA":
                Debug.Log("gate ");
                OnSceneChangeEvent.Invoke(currentSelectedArea);
                break;
            case "SHOMNATHTEMPLE":
                Debug.Log("somnath");
                OnSceneChangeEvent.Invoke(currentSelectedArea);
                break;
        }
    }

    public void HudBackPressed()
    {
       StartCoroutine(BackRoutine());
    }

    public void ActivateThisObject()
    {
        this.gameObject.SetActive(true);
        HUD.Controller().PushBackSubscriber(this);
    }

    IEnumerator BackRoutine()
    {
        OnBackFromAreaEvent.Invoke();
        yield return Waitings.WAIT_POINT_FIVE;
        HUD.Controller().PopBackSubscriber();
        yield return Waitings.END_OF_FRAME;
        DeactivateThisGameobject();
    }
 
}
