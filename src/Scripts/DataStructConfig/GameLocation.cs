/*
 * Keeps two lookup tables keyed by location code, one giving a display name and one giving a
 * country, plus the currently selected code. GetLocationName and GetCountryName look up that code
 * in their tables. Both tables share the same fifteen keys, and every area name returned by
 * DataManager.GetRandomAreaName is among them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLocation
{
    string currentSelectedLocation;
    string currentSelectedCountry;
    Dictionary<string, string> locationNameList;
    Dictionary<string, string> countryNameList;

    public GameLocation()
    {
        GenerateLocationName();
        GenerateCountryName();
    }

    /// <summary>
    /// Keys are matched exactly, including case and spaces, so codes must be passed in this
    /// uppercase form.
    /// </summary>
    void GenerateLocationName()
    {
        locationNameList = new Dictionary<string, string>();
        locationNameList.Add("AMERFORT", "Amer Fort");
        locationNameList.Add("SHOMNATHTEMPLE", "Somnath Temple");
        locationNameList.Add("GATEOFINDIA", "Gateway India");
        locationNameList.Add("GULSHAN", "Gulshan");
        locationNameList.Add("MIRPUR", "Mirpur Stadium");
        locationNameList.Add("MOTIJHEEL", "Shapla Chottor");
        locationNameList.Add("OLDDHAKA", "Ahsan Monzil");
        locationNameList.Add("BASHUNDHARA", "Bashundhara");
        locationNameList.Add("VINNOJOGOT", "Vinnojogot");
        locationNameList.Add("BARISHAL UNIVERSITY", "Barishal University");
        locationNameList.Add("CHITAGONG PORT", "Chitagong port");
        locationNameList.Add("KHULNA MUSEUM", "Khulna Museum");
        locationNameList.Add("TRAINING INSTITUTE", "Training Institute");
        locationNameList.Add("RAJSHAHI UNIVERSITY", "Rajshahi University");
        locationNameList.Add("AMJAD CLOCK", "Amjad Clock Tower");
    }

    void GenerateCountryName()
    {
        countryNameList = new Dictionary<string, string>();
        countryNameList.Add("AMERFORT", "India");
        countryNameList.Add("SHOMNATHTEMPLE", "India");
        countryNameList.Add("GATEOFINDIA", "India");
        countryNameList.Add("GULSHAN", "Bangladesh");
        countryNameList.Add("MIRPUR", "Bangladesh");
        countryNameList.Add("MOTIJHEEL", "Bangladesh");
        countryNameList.Add("OLDDHAKA", "Bangladesh");
        countryNameList.Add("BASHUNDHARA", "Bangladesh");
        countryNameList.Add("VINNOJOGOT", "Bangladesh");
        countryNameList.Add("BARISHAL UNIVERSITY", "Bangladesh");
        countryNameList.Add("CHITAGONG PORT", "Bangladesh");
        countryNameList.Add("KHULNA MUSEUM", "Bangladesh");
        countryNameList.Add("TRAINING INSTITUTE", "Bangladesh");
        countryNameList.Add("RAJSHAHI UNIVERSITY", "Bangladesh");
        countryNameList.Add("AMJAD CLOCK", "Bangladesh");
    }

    /// <summary>
    /// CurrentSelectedLocation must be one of the table keys: null throws ArgumentNullException and
    /// an unknown code throws KeyNotFoundException.
    /// </summary>
    public string GetCountryName()
    {
        return countryNameList[currentSelectedLocation];
    }

    /// <summary>
    /// Same precondition as GetCountryName. Returns the display form, so "OLDDHAKA" gives "Ahsan
    /// Monzil".
    /// </summary>
    public string GetLocationName()
    {
        return locationNameList[currentSelectedLocation];
    }

    public string CurrentSelectedLocation { get { return currentSelectedLocation; } set { currentSelectedLocation = value; } }

    /// <summary>
    /// Stored separately and not filled from the country table; GetCountryName does not read it.
    /// </summary>
    public string CurrentSelectedCountry { get { return currentSelectedCountry; } set { currentSelectedCountry = value; } }
}
