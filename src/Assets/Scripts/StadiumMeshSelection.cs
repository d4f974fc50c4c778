/*
 * Treats every child except the first as a stadium mesh and activates the first of them, which is
 * the transform's second child, on Start.
 */
using UnityEngine;

public class StadiumMeshSelection : MonoBehaviour {

    private GameObject[] stadiumMeshes;

    void Awake()
    {
        stadiumMeshes = new GameObject[transform.childCount - 1]; ;
        for(int i=1; i< transform.childCount; i++)
        {
            stadiumMeshes[i - 1] = transform.GetChild(i).gameObject;
        }
    }

    // Use this for initialization
    void Start () {
        stadiumMeshes[0].SetActive(true);
	}


}
