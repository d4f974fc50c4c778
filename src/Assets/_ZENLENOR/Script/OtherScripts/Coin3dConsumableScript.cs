/*
 * A pickup coin that the ball triggers. It plays two bursts, shows the reward text and hides the
 * coin model at once. Two seconds later it turns off its collider, itself and the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Coin3dConsumableScript : MonoBehaviour
{
    private Collider coll;
    private GameObject coinObject;
    private Text cointext;
    public int coinAmount = 5;
    public GameObject text;
    public ParticleSystem coinBurst;
    public ParticleSystem coinBurst2;

    // Start is called before the first frame update
    void Start()
    {
        coinObject = transform.GetChild(0).gameObject;
        cointext = text.GetComponent<Text>();
    }


    void OnTriggerEnter(Collider collision){
        // Any collider carrying a Ball component counts. The trigger collider stays enabled during
        // the two-second wait.
        if(collision.gameObject.GetComponent<Ball>()){
            coinBurst.Play();
            coinBurst2.Play();
            cointext.text = "+" + coinAmount;
            text.SetActive(true);
            StartCoroutine(CoinDisable());
        }
    }
    IEnumerator CoinDisable(){
        coinObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        transform.GetComponent<Collider>().enabled = false;
        this.gameObject.SetActive(false);
        text.SetActive(false);
    }
}
