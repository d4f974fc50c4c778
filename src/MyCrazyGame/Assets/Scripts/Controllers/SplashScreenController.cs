/*
 * Plays the splash video and, when it ends, either shows an agreement panel or goes to the title
 * scene. Pressing agree stores a flag in PlayerPrefs, so later launches skip the panel. In both
 * cases there is a short wait before the scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class SplashScreenController : MonoBehaviour
{
    [SerializeField]
    public VideoPlayer videoPlayer;
    public GameObject infoPanel;
    public Button agreeButton;
    /// <summary>
    /// PlayerPrefs key for the agreement flag. GetInt returns 0 when the key was never set, and
    /// EndReached treats that as not yet agreed.
    /// </summary>
    const string AGREE = "Agree";
    public Button privacyPolicy;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitForFirst());
        videoPlayer.Play();

        // loopPointReached fires when playback reaches the end of the clip, which is when
        // EndReached picks between the panel and the title scene.
        videoPlayer.loopPointReached += EndReached;

        agreeButton.onClick.AddListener(() =>
        {
            PlayerPrefs.SetInt(AGREE, 1);
            // PlayerPrefs stores 1, so every later EndReached takes the branch that goes straight
            // to the title scene.
            StartCoroutine(Wait());
        });

        privacyPolicy.onClick.AddListener(() => {
            Application.OpenURL("http://studio.example/privacy-policy/");
        });
    }

    void EndReached(UnityEngine.Video.VideoPlayer source)
    {
        if (PlayerPrefs.GetInt(AGREE) == 0)
        {
            infoPanel.SetActive(true);
        }
        else
        {
            StartCoroutine(Wait());
        }
    }


    IEnumerator WaitForFirst()
    {
        // Yields once and ends. StartCoroutine returns at once, so Start goes on without waiting
        // for it.
        yield return Waitings.WAIT_POINT_TWO;
    }

    IEnumerator Wait()
    {
        yield return Waitings.WAIT_POINT_THREE;
        GameController.Controller().GoToTitleScene();
    }
}
