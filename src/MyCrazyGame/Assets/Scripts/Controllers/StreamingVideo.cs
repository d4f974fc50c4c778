/*
 * Shows a video on a RawImage and starts it after giving the player time to prepare. A button
 * press replays it and logs an analytics event. VideoCompleted, part of IVideoUser, adds 100 coins
 * to the player's inventory, shows a toast and refreshes the HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class StreamingVideo : MonoBehaviour, IVideoUser
{

    public RawImage rawImage;
    public VideoPlayer videoPlayer;
    public Button button;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PlayVideo());
        button.onClick.AddListener(() =>
        {
            AnalyticsManager.Controller().HomeSceneTV();
            // Points the RawImage at the player's output texture so the frames appear on it.
            rawImage.texture = videoPlayer.texture;
            videoPlayer.Play();
            if (Application.isEditor)
            {
                Debug.Log("pressed On ad");
            }
        });
    }

    IEnumerator PlayVideo()
    {
        // Prepare loads the clip asynchronously, and the waits below give it time before the
        // texture is assigned and Play is called.
        videoPlayer.Prepare();
        yield return Waitings.WAIT_ONE;
        while (!videoPlayer.isPrepared)
        {
            yield return Waitings.WAIT_TWO;
            break;
        }
        rawImage.texture = videoPlayer.texture;
        videoPlayer.Play();
    }

    public void VideoCompleted()
    {
        ToastMessageScript.Controller().showToastOnUiThread("You got 100 coins");
        // The amount added here must match the 100 shown in the toast above, because both are
        // literal values.
        GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(100);
        HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.INCREASE);
    }

}
