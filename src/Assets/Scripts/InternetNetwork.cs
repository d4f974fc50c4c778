/*
 * Caches whether the device reports any network reachability. Start records it once and
 * ContinousCheckForInternet refreshes it on demand, while IsInternetAvailable only returns the
 * cached flag without checking again.
 */
using UnityEngine;
using UnityEngine.Networking;


public class InternetNetwork : MonoBehaviour
{
    static InternetNetwork controller;
    private bool isInternetAvailable;
    private string HtmlText;

    /// <summary>
    /// The first instance to wake becomes the static controller, and later instances do not replace
    /// it.
    /// </summary>
    private void Awake()
    {
        if(controller == null)
        {
            controller = this;
        }
    }

    public static InternetNetwork Controller()
    {
        return controller;
    }


    public bool IsInternetAvailable()
    {
        return isInternetAvailable;
    }


    void Start()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
            isInternetAvailable = true;
        else
            isInternetAvailable = false;


    }


    public void ContinousCheckForInternet()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
            isInternetAvailable = true;
        else
            isInternetAvailable = false;
    }

}
