/*
 * Country map controller that wires eight zone buttons to itself and remembers the last zone label
 * they report. When the country paper finishes showing, that label picks which zone's paper panel
 * to open. When the zone paper finishes, the country holder is hidden. Enter hides the paper
 * panel. Coming back from an area resets only the Dhaka zone and then calls the base BackFromArea.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BangladeshMapSelection : CountrySelectionBase,IButtonClickUser,IShadowUser
{
    private string selectedZone;
    public ZoneBase dhakaZone;
    public ZoneBase rangpurZone;
    public ZoneBase chitagongZone;
    public ZoneBase shyletZone;
    public ZoneBase rajshahiZone;
    public ZoneBase khulnaZone;
    public ZoneBase barishalZone;
    public ZoneBase mymenshingZone;
    
    

    void Start()
    {
        dhakaZone.Initiate(this);
        rangpurZone.Initiate(this);
        chitagongZone.Initiate(this);
        shyletZone.Initiate(this);
        rajshahiZone.Initiate(this);
        khulnaZone.Initiate(this);
        barishalZone.Initiate(this);
        mymenshingZone.Initiate(this);
    }

     public void ButtonClicked(string stringValue)
    {
        Debug.LogError(stringValue);
        selectedZone = stringValue;
    }
     public void CountryPaperShowDone()
    {
        Debug.Log("Show Doene");
        // Labels are matched case-sensitively as each zone reports them, so "DHAKA" and "RANGPUR"
        // are upper case while the rest are not; an unknown or still-null label opens no zone.
        switch (selectedZone)
        {
            case "DHAKA":
                dhakaZone.ActivatePaperPanel();
                break;
            case "RANGPUR":
                rangpurZone.ActivatePaperPanel();
                break;
            case "Chittagong":
                chitagongZone.ActivatePaperPanel();
                break;
            case "Sylhet":
                shyletZone.ActivatePaperPanel();
                break;
            case "Rajshahi":
                rajshahiZone.ActivatePaperPanel();
                break;
            case "Khulna":
                khulnaZone.ActivatePaperPanel();
                break;
            case "Barishal":
                barishalZone.ActivatePaperPanel();
                break;
            case "Mymenshing":
                mymenshingZone.ActivatePaperPanel();
                break;
        }
    }

     public void ZonePaperShowDone()
    {
        Debug.LogError("ITs here");
        DeactivateCountryHolder();
    }

    public void EnterButtonClicked()
    {
      DeactivatePaperPanel();  
    }

    public void BackFromAreaInvokeCall()
    {
        dhakaZone.ZoneReset();
        BackFromArea();
    }
}
