/*
 * Plays the end-of-match cutscene for the local player's avatar, then opens the mystery chest.
 * Start collects the character children and their Animators, reads the avatar index and end panel
 * result from GameController, and starts the cutscene. The cutscene shows only that avatar and
 * runs a win or lose coroutine. Each coroutine picks a random animation variant, waits, and calls
 * SkipCutScene, which the Skip button can also call early. SkipCutScene stops the coroutines,
 * hides the scene, resets the camera and hands control to chestExplosionModule.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MatchEndCelebration : MonoBehaviour 
{

    public Transform charactersHolder;
    GameObject[] characters;
    Animator[] charactersAnimator;
    public GameObject celebrationBGPanel;
    int playerIndex;
    GameController gameController;
    public Button SkipButton;
    public Animator mainCamera;
    float rand;

    public ChestExplosionModule chestExplosionModule;

    EndPanelInfo result = new EndPanelInfo();

#region Unity_Lifecycle
    private void Awake()
     {
      
     }

    void Start()
    {
        //init Characters Holder 
        characters = new GameObject[charactersHolder.childCount - 1];  //minus 1 coz one of the child is the dust to be instantiated
        charactersAnimator = new Animator[charactersHolder.childCount - 1];

        SkipButton.onClick.AddListener(() => {
            SkipCutScene();
        });

        gameController = GameController.Controller();
        // The last child is never read, so the dust object has to stay the final child.
        // AvatarIndex must be below childCount - 1, or indexing characters fails.
        for (var i = 0; i < charactersHolder.childCount - 1; i++)      //minus 1 coz one of the child is the dust to be instantiated
        {
            characters[i] = charactersHolder.GetChild(i).gameObject;
            charactersAnimator[i] = charactersHolder.GetChild(i).gameObject.GetComponent<Animator>();
        }
        playerIndex = gameController.DataManager.GamePlayer.AvatarIndex;
        // The result is stored before StartCutScene because StartPlayerAnimation branches on
        // result.playerWon.
        GetEndPanelResult(gameController.GetEndPanelInfo());
        StartCutScene();
    }
#endregion //Unity_Lifecycle

#region Private_Methods
    //enable only current gameobject
    void ShowSelectedPlayer()
    {
        DeselectCharacters();
        characters[playerIndex].SetActive(true);
      
    }
    void DeselectCharacters()
    {
        for (var i = 0; i < charactersHolder.childCount - 1; i++)
        {
            characters[i].SetActive(false);
        }
    }

    //show state as per the winner
    void StartPlayerAnimation()
    {
        if (result.playerWon)
            StartCoroutine(PlayWinAnimation());
        else
            StartCoroutine(PlayLoseAnimation());
    }

    void GetEndPanelResult(EndPanelInfo temp)
    {
        result = temp;
    }

    void StartCutScene()
    {
        celebrationBGPanel.SetActive(true);
        ShowSelectedPlayer();
        StartPlayerAnimation();
    }

    void SkipCutScene()
    {
        // Stopping coroutines keeps a pending timed call from running SkipCutScene a second time
        // after the button was pressed.
        StopAllCoroutines();
        celebrationBGPanel.SetActive(false);
        charactersHolder.gameObject.SetActive(false);
        mainCamera.SetTrigger("default");
        MystryChestRoutine();
    }
    void MystryChestRoutine()
    {
        chestExplosionModule.gameObject.SetActive(true);
        chestExplosionModule.OpenMystryChest();
        // Clearing listeners first keeps repeated calls from stacking extra explode handlers on
        // tapButton.
        chestExplosionModule.tapButton.onClick.RemoveAllListeners();
        chestExplosionModule.tapButton.onClick.AddListener(() => {
            chestExplosionModule.ExplodeMystryChest();
        });
    }
    #endregion
#region Coroutines
    IEnumerator PlayWinAnimation()
    {
        // The int overload returns 0 to 7, and the same value drives both winFloat and the camera
        // choice. For example, 3 gives winFloat 3 and cam4.
        rand = Random.Range (0, 8);                 //select random win animation
        GetCameraAnimation(rand);              //get camera animation

        charactersAnimator[playerIndex].SetFloat("winFloat", rand);
        charactersAnimator[playerIndex].SetTrigger ("win");
            yield return Waitings.WAIT_TEN;
            SkipCutScene();
    }
    IEnumerator PlayLoseAnimation()
    {
        // Gives 0 to 3 for loseFloat. The lose path always uses loseCam1, whatever the value.
        rand = Random.Range (0, 4);                 //select random LOSE animation


        charactersAnimator[playerIndex].SetFloat("loseFloat", rand);
        charactersAnimator[playerIndex].SetTrigger ("lose");
        mainCamera.SetTrigger("loseCam1");
            yield return Waitings.WAIT_SEVEN;
            SkipCutScene();
    }
    void GetCameraAnimation(float count)
    {
        
        // Each check passes the value on to the next camera trigger, so a value n plays cam(n+1).
        // A value of 8 or more sets no trigger.
        if (count < 1) 
        {
            mainCamera.SetTrigger ("cam1");
            return;
        }
        if (count < 2) 
        {
            mainCamera.SetTrigger ("cam2");
            return;
        }
        if (count < 3) 
        {
            mainCamera.SetTrigger ("cam3");
            return;
        }
        if (count < 4) 
        {
            mainCamera.SetTrigger ("cam4");
            return;
        }
        if (count < 5) 
        {
            mainCamera.SetTrigger ("cam5");
            return;
        }
        if (count < 6) 
        {
            mainCamera.SetTrigger ("cam6");
            return;
        }
        if (count < 7) 
        {
            mainCamera.SetTrigger ("cam7");
            return;
        }
        if (count < 8) 
        {
            mainCamera.SetTrigger ("cam8");
            return;
        }

                
    }

    #endregion
}
