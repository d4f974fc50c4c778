/*
 * Country map controller with a single west zone. The zone paper opens as soon as the country
 * paper finishes, whatever was clicked, and then the country holder hides. Enter hides the paper
 * panel, and returning from an area resets the west zone before BackFromArea.
 */
using UnityEngine;

public class IndiaMapSelectionController : CountrySelectionBase, IButtonClickUser, IShadowUser
{
    private IAudioController audioController;

    #region Zones
    public ZoneBase westZone;

    #endregion
    private WorldmapController worldMapController;
    // Start is called before the first frame update
    void Start()
    {
       audioController = AudioController.GetAudioController();
        westZone.Initiate(this);
    }
    private void CheckContinousInternet()
    {
        InternetNetwork.Controller().ContinousCheckForInternet();

        if (!InternetNetwork.Controller().IsInternetAvailable())
        {
            UniversalPopUp.Controller().ActivateInternetPanel();
        }
        else
            UniversalPopUp.Controller().DeactivateInternetPanel();
    }
    public void ButtonClicked(string stringValue)
    {

        // The label is only logged, not stored; CountryPaperShowDone opens westZone regardless of
        // it.
        switch (stringValue)
        {
            case "WESTZONE":
                Debug.Log(stringValue);
                break;

        }


    }
    public void CountryPaperShowDone()
    {
        westZone.ActivatePaperPanel();
    }

    public void ZonePaperShowDone()
    {
        DeactivateCountryHolder();
    }

    public void EnterButtonClicked()
    {
        DeactivatePaperPanel();
    }

    public void BackFromAreaInvokeCall()
    {
        westZone.ZoneReset();
        BackFromArea();
    }
}
