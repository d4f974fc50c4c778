/*
 * Clones and activates one stage prefab and one score-zone prefab, both chosen by the location
 * name the data manager reports as currently selected. Awake fills two name-to-index tables before
 * Start calls LoadStage, so LoadStage depends on Awake having run. Both tables map each of the
 * twelve names to the same number, so the stages and scoreZones lists are expected to be in
 * matching order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicGoliStageController : MonoBehaviour {

    public List<GameObject> stages;
    public List<GameObject> scoreZones;
    private Dictionary<string, int> matchLocation;
    private Dictionary<string, int> matchScoreZone;
    private GameController controller;

    private void Awake() {
        controller = GameController.Controller ();
        matchLocation = new Dictionary<string, int> ();
        matchScoreZone = new Dictionary<string, int> ();
        InitDhakaDivDictionary ();
    }

    private void Start () {
        LoadStage (controller.DataManager.GameLocation.CurrentSelectedLocation);
    }

    /// <summary>
    /// The location must match a table key exactly, including case and spaces, or the lookup throws
    /// KeyNotFoundException. For example "MIRPUR" gives index 1, so stages[1] and scoreZones[1] are
    /// cloned; each list needs at least twelve entries for every name to load.
    /// </summary>
    public void LoadStage(string location){
        GameObject loadedStage = Instantiate (stages [matchLocation[location]]);
        loadedStage.SetActive (true);

        GameObject scorezone = Instantiate (scoreZones [matchScoreZone [location]]);
        scorezone.SetActive (true);
    }

    private void InitDhakaDivDictionary(){
        matchLocation.Add ("OLDDHAKA",0);
        matchLocation.Add ("MIRPUR",1);
        matchLocation.Add ("MOTIJHEEL",2);
        matchLocation.Add ("AMJAD CLOCK",3);
        matchLocation.Add ("VINNOJOGOT",4);
        matchLocation.Add ("RAJSHAHI UNIVERSITY",5);
        matchLocation.Add ("TRAINING INSTITUTE",6);
        matchLocation.Add ("KHULNA MUSEUM",7);
        matchLocation.Add ("CHITAGONG PORT",8);
        matchLocation.Add ("BARISHAL UNIVERSITY",9);
        matchLocation.Add ("GULSHAN",10);
        matchLocation.Add ("BASHUNDHARA",11);

        matchScoreZone.Add ("OLDDHAKA",0);
        matchScoreZone.Add ("MIRPUR",1);
        matchScoreZone.Add ("MOTIJHEEL",2);
        matchScoreZone.Add ("AMJAD CLOCK",3);
        matchScoreZone.Add ("VINNOJOGOT",4);
        matchScoreZone.Add ("RAJSHAHI UNIVERSITY",5);
        matchScoreZone.Add ("TRAINING INSTITUTE",6);
        matchScoreZone.Add ("KHULNA MUSEUM",7);
        matchScoreZone.Add ("CHITAGONG PORT",8);
        matchScoreZone.Add ("BARISHAL UNIVERSITY",9);
        matchScoreZone.Add ("GULSHAN",10);
        matchScoreZone.Add ("BASHUNDHARA",11);
    }
}
