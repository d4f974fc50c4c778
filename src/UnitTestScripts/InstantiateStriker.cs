/*
 * Spawns a striker avatar prefab under this transform, gives it the assigned IK solver and
 * activates it. It can also deactivate all children, or move a given player to the first sibling
 * slot with its animation reset.
 */
using UnityEngine;

public class InstantiateStriker : MonoBehaviour {

    public BatsmanIkSolver iksolver;

    private GameObject theStriker;
    private GameController gameController;

    void Awake(){
    }

    public GameObject CreateStriker(int avatarIndex){
        GameObject striker = Instantiate (
            PlayerIndexController.playerIndexController.GetPlayer (avatarIndex),
            this.transform
        

        );

        striker.GetComponent<Striker> ().SetIkSolver (iksolver);
        striker.SetActive (true);
        return striker;
    }

    public void Reset()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    internal void SetParent(GameObject playerOneGo)
    {
        // No parent is changed here: the object only moves to sibling index 0 under its current
        // parent, and its animation is reset.
        playerOneGo.transform.SetSiblingIndex(0);
        playerOneGo.GetComponent<Striker>().resetAnim();
    }
}
