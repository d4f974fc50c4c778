/*
 * Shows or hides the no-internet panel by switching its background image and holder object on or
 * off together.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternetPanelController : MonoBehaviour
{
    public Image panelBackground;

    public GameObject holder;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ActivateNoInternetPanel()
    {
        panelBackground.enabled = true;
        holder.SetActive(true);
    }

    public void DeActivateNoInternetPanel()
    {
        panelBackground.enabled = false;
        holder.SetActive(false);
    }

}
