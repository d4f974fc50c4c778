/*
 * Persistent toast display: the first instance is published, and each message is written to the
 * log and shown in the text field. Nothing here hides the message again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastMessageScript : MonoBehaviour
{
    private static ToastMessageScript controller;

    public Text toastText;

    public static ToastMessageScript Controller()
    {
        return controller;
    }

    private void Awake()
    {
        if (controller == null)
        {
            controller = this;
        }

        // Every instance persists across scenes, including ones not published as controller.
        DontDestroyOnLoad(this.gameObject);
    }

    public void showToastOnUiThread(string toastString)
    {
        Debug.Log("Toast: " + toastString);
        this.toastText.text = toastString;
    }
}
