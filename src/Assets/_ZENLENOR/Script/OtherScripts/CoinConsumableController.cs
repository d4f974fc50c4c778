/*
 * Shows or hides a group of five coin objects together. The coins are the first five children,
 * collected in Start, so EnableCoins and DisableCoins need Start to have run.
 */
using UnityEngine;

public class CoinConsumableController : MonoBehaviour
{
    private GameObject[] coins;

    // Start is called before the first frame update
    void Start()
    {
        // Fixed at five, so the object must have at least five children.
        coins = new GameObject[5];
        InitCoins();
    }
    void InitCoins(){
        int i;
        int count = coins.Length;
        for(i=0;i<count;i++){
            coins[i] = transform.GetChild(i).gameObject;
        }
    }
    public void EnableCoins(){
        int i;
        int count = coins.Length;
        for(i=0;i<count;i++){
            coins[i].SetActive(true);
        }
    }

    public void DisableCoins(){
        int i;
        int count = coins.Length;
        for(i=0;i<count;i++){
            coins[i].SetActive(false);
        }
    }
}
