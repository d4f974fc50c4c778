/*
 * Stores the chosen area as the current location. In PVP mode it then goes straight to
 * matchmaking; otherwise it shows the super-shot purchase offer for a fixed wait and then loads.
 * SceneChangingEvent is the serializable string event that area controllers invoke to reach
 * ChangeScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SceneChangingEvent : UnityEvent<string>
{

}
public class SceneChange : MonoBehaviour
{
   public SuperShotBuy superStackBuy;
   public void ChangeScene(string selectedArea)
   {
       Debug.LogError(selectedArea);
       if(GameController.Controller().IsPVP)
       {
            GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation = selectedArea;
           GameController.Controller().GoToMatchMakingScene();
       }

       else
       {
           GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation = selectedArea;
        StartCoroutine(SuperStackActivity());
       }
       
   }

   IEnumerator SuperStackActivity()
   {
       superStackBuy.ActivateFromMap();
       // The offer stays active for the whole WAIT_FIVE delay, and the loading scene starts only
       // after it is deactivated.
       yield return Waitings.WAIT_FIVE;
       superStackBuy.Deactivate();
       GameController.Controller().GoToLoadingScene();
   }
}
