/*
 * Sets a random walk animation on the first eight children of players, then fires their walk
 * trigger. The value is 0 to 3 for male and shifted to 4 to 7 for female.
 */
using UnityEngine;

public class WalkingControl : MonoBehaviour
{
    public Transform players;
    private bool isMale;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void InitStandingPlayers()
    {
        for (int i = 0; i < 8; i++)
        {
            int rand = Random.Range(0, 4);
            if (isMale)
            {
                players.GetChild(i).GetComponent<Animator>().SetFloat("walk", (float)rand);
                players.GetChild(i).GetComponent<Animator>().SetTrigger("walk");
            }
            else    // female
            {
                
                players.GetChild(i).GetComponent<Animator>().SetFloat("walk", rand+4);
                
            }
            players.GetChild(i).GetComponent<Animator>().SetTrigger("walk");
        }
    }

   
}
