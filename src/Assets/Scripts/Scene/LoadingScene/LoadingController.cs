/*
 * Waits one second after the scene starts, then has GameController open either the PVP gameplay
 * scene or the single-player one, depending on IsPVP.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour
{
  private void Start()
  {
    StartCoroutine(LoadMatch());
  }

  private IEnumerator LoadMatch()
  {
    yield return Waitings.WAIT_ONE;
    if (GameController.Controller().IsPVP)
    {
      GameController.Controller().GoToGamePlayScene();
    }
    else
    {
      GameController.Controller().GoToSinglePlayer();
    }
  }
}
