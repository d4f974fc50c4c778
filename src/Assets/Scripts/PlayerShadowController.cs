/*
 * Binds fourteen child shadow objects to the players on the field. Awake collects the PlayerShadow
 * components from the first fourteen children. Start runs after every Awake and needs RunTimeData
 * to be populated; it hands each shadow a player body and that player's head transform.
 */
using UnityEngine;

public class PlayerShadowController : MonoBehaviour {
    PlayerShadow[] shadows = new PlayerShadow[14];
    FielderManager fielderManager;

   
    void Awake() {

        for (int i = 0;i<14;i++) {
            shadows[i] = transform.GetChild(i).GetComponent<PlayerShadow>();
        }

    }

    void Start() {
        fielderManager = RunTimeData.instance.FielderManager;

        Fielder[] allFielders = fielderManager.getAllFielders();

        for (int i=0;i<allFielders.Length;i++) {

            // Fielders fill the slots from 0 upward. Slots 9 to 13 are assigned afterwards, so a
            // fielder at index 9 or above would be replaced.
            shadows[i].Initiate(allFielders[i].transform, GetHeadTransform(fielderManager.getAllFielders()[i].transform));

        }

        shadows[9].Initiate(RunTimeData.instance.Batsman.transform, GetHeadTransform(RunTimeData.instance.Batsman.transform));
        shadows[10].Initiate(RunTimeData.instance.NonStriker.transform, GetHeadTransform(RunTimeData.instance.NonStriker.transform));

        shadows[11].Initiate(RunTimeData.instance.WicketKeeper.transform, GetHeadTransform(RunTimeData.instance.WicketKeeper.transform));

        shadows[12].Initiate(RunTimeData.instance.Bowler.transform, GetHeadTransform(RunTimeData.instance.Bowler.transform));

        shadows[13].Initiate(RunTimeData.instance.Umpire.transform, GetHeadTransform(RunTimeData.instance.Umpire.transform));
    }

    public Transform GetHeadTransform(Transform target) {



        // Walks a fixed chain of child indices, so it only works while each player's rig keeps
        // exactly this hierarchy.
        return target.GetChild(0).GetChild(0).GetChild(4).GetChild(1).GetChild(0).GetChild(2).GetChild(0);

    }
    
    
}
