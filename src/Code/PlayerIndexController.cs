/*
 * Maps each striker prefab's list position to its GameObject, so other code can fetch a character
 * by index through the static playerIndexController, which each Awake overwrites. GetPlayer
 * returns null for any index outside 0 to Count minus one, such as 3 when there are three prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerIndexController : MonoBehaviour
{
    public static PlayerIndexController playerIndexController;

    public List<Striker> strikerPrefabs;
    private int playerIndex;


    private Dictionary<int, GameObject> characterTable;

    private void Awake()
    {
        playerIndexController = this;
        this.characterTable = new Dictionary<int, GameObject>();
        if (this.strikerPrefabs.Count > 0)
        {
            for (int i = 0; i < this.strikerPrefabs.Count; i++)
            {
                this.characterTable.Add(i, this.strikerPrefabs[i].gameObject);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public GameObject GetPlayer(int index)
    {
        if (this.characterTable.ContainsKey(index))
            return this.characterTable[index];
        else
            return null;
    }
}
