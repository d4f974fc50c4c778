/*
 * Keeps the first instance to run Awake as a static singleton and shows Unity Ads videos. The
 * given IVideoUser is notified only when playback finishes, not when it is skipped or fails.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdController : MonoBehaviour
{
    private static AdController adController;

    void Awake()
    {
        if (adController == null)
        {
            adController = this;
        }
    }

    /// <summary>
    /// Returns null until some instance has run Awake.
    /// </summary>
    public static AdController GetAdController()
    {
        return adController;
    }

    public void ShowAd(IVideoUser videoUser, string placement)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = (result) =>
        {
            if (result == ShowResult.Finished)
            {
                videoUser.VideoCompleted();
            }
        };
        Advertisement.Show(placement, options);
    }
}
