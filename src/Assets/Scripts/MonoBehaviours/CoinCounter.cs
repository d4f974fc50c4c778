/*
 * Holds a player's coin, pechanium and energy balances and the rules for spending them. Energy is
 * capped at 50 when it is gained. Coin and pechanium have no bounds, so a deduction can leave them
 * negative. The match checks isPlayableEnergy and HaveMatchFee only test balances; spending
 * happens through separate calls.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[Serializable]
public class Inventory
{
    [SerializeField]
    int coin;

    public int Coin { get => coin; set => coin = value; }

    [SerializeField]
    int pechanium;

    public int Pechanium { get => pechanium; set => pechanium = value; }

    [SerializeField]
    int energy;

    public int Energy { get => energy; set => energy = value; }

    readonly int MAX_ENERGY = 50;
    readonly int ENERGY_PER_GAME = 5;

    readonly int MATCHFEE_PER_GAME = 1000;




    /// <summary>
    /// A new inventory starts with 15000 coins, no pechanium and a full 50 energy.
    /// </summary>
    public Inventory()
    {
        coin = 15000;
        pechanium = 0;
        energy = 50;
    }

    public void AddCoin(int value)
    {
        coin += value;
    }

    public void AddPechanium(int value)
    {
        pechanium += value;
    }
    
    /// <summary>
    /// Adds first and then clamps: 48 + 5 gives 53, which is cut back to 50.
    /// </summary>
    public void AddEnergy(int value)
    {
        energy += value;

        if (energy > 50)
        {
            energy = 50;
        }

    }
    
    public void DeductCoin(int value)
    {
        coin -= value;
    }

    public void DeductPecha(int value)
    {
        Debug.LogError(pechanium+" CUrrencet pechanium");
        Debug.LogError(value + " THE DEDUCTIVE VALUE");
        Debug.LogError("ITS UNDER IF");
        pechanium -= value;

        Debug.LogError(pechanium);
    }
    
    /// <summary>
    /// Subtracts 5 without checking the balance; isPlayableEnergy reports whether the player has at
    /// least that much.
    /// </summary>
    public void EnergyForPvPGame()
    {
        Debug.LogError(energy);
        energy -= ENERGY_PER_GAME;
        Debug.LogError(energy);
    }

    public bool isPlayableEnergy()
    {
        if(energy>= ENERGY_PER_GAME)
        {
            return true;
        }

        return false;

    }


    /// <summary>
    /// Only compares coin against the 1000 fee and does not deduct it.
    /// </summary>
    public bool HaveMatchFee()
    {
        bool isHave = false;

        if (Coin>= MATCHFEE_PER_GAME)
        {
            isHave = true;
        }

        else
        {
            isHave = false;
        }

        return isHave;
       
    }






}
