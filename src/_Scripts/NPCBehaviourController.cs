/*
 * Each call to StartNPCBahaviorRoutine randomly places at most one walking human and one animal,
 * using positions copied from the locations transforms in Start. The indices are fixed: 0 and 1
 * are the male and female start points, 2 and 3 the animal spots, and 4 the human goal. This means
 * locations needs at least five entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class NPCBehaviourController : MonoBehaviour
{
    private NPCController npc1, npc2;
    public MurgiController murgi, murgi1;
    public DoggyController doggy;
    public Transform[] locations;
    Vector3[] destinations = new Vector3[5];


    // Start is called before the first frame update
    void Start()
    {
        //initialize
        npc1 = transform.GetChild(0).GetComponent<NPCController>();
        // The first two children must carry NPCController; child 0 is used as the male and child 1
        // as the female.
        npc2 = transform.GetChild(1).GetComponent<NPCController>();
        npc1.gameObject.SetActive(false);
        npc2.gameObject.SetActive(false);
        murgi.gameObject.SetActive(false);
        murgi1.gameObject.SetActive(false);
        doggy.gameObject.SetActive(false);

        // Replaces the default five-slot array with one sized to locations, which InitLocations
        // then fills.
        destinations = new Vector3[locations.Length];

        InitLocations();
    }

    void InitLocations()
    {
        for (int i = 0; i < locations.Length; i++)
        {
            destinations[i] = locations[i].position;
        }
    }

    public void StartNPCBahaviorRoutine()
    {
        StartAnimalBehaviorRoutine();

        //start human behavior
        int tempHumanSpawnPercent = Random.Range(0, 100);
        int maleFemaleRate = Random.Range(0, 100);
        bool isSpawned = false;
        bool isMale = false;

        // Random.Range(0, 100) yields 0 to 99, so values 0 to 9 give a 10% spawn chance.
        if (tempHumanSpawnPercent < 10)
        {
            isSpawned = true;
        }
        else
        {
            isSpawned = false;
        }

        // Only 51 to 99 count as male, so a spawned human is male 49% of the time and female 51%.
        if (maleFemaleRate > 50)
        {
            isMale = true;
        }
        else
        {
            isMale = false;
        }

        // When nothing spawns, any NPC that is already active is left as it is.
        if (isSpawned)
        {

            if (isMale)
            {
                npc1.gameObject.SetActive(true);
                npc2.gameObject.SetActive(false);
                npc1.transform.position = destinations[0];
                npc1.WalkToLocation(destinations[4], true);
            }
            else
            {
                npc2.gameObject.SetActive(true);
                npc1.gameObject.SetActive(false);
                npc2.transform.position = destinations[1];
                npc2.WalkToLocation(destinations[4], false);
            }
        }
    }

    public void StartAnimalBehaviorRoutine()
    {
        //start animal behavior
        int tempSpawnPercent = Random.Range(0, 100);

        // This uses the same 10% roll as the humans; the float Random.Range includes both ends, so
        // a roll of exactly 0.5 picks destinations[3].
        if (tempSpawnPercent < 10)
        {
            float chooseLocation = Random.Range(0f, 1f);
            Vector3 destination = new Vector3();
            if (chooseLocation > 0.5f)
            {
                destination = destinations[2];
            }
            else
            {
                destination = destinations[3];
            }

            chooseLocation = Random.Range(0f, 1f);
            // murgi1 is hidden in Start and never shown by this routine.
            if (chooseLocation > 0.5f)
            {
                murgi.gameObject.SetActive(true);
                doggy.gameObject.SetActive(false);
                murgi.transform.position = new Vector3(destination.x,destination.y,destination.z);
                murgi.StartingBehavior(destination);
            }
            else
            {
                doggy.gameObject.SetActive(true);
                murgi.gameObject.SetActive(false);
                doggy.transform.position = destination;
                doggy.StartingBehavior(destination);

            }
        }
    }
}
