/*
 * Tracks which of twelve named stages are locked. InitStageStates builds the list in a fixed
 * order, and that order defines each stage's index. SetStageDataFromServer takes indices to
 * unlock, UnlockedStageList returns the indices of unlocked stages and GetUnlockedStageNumber
 * counts them, so these three agree only while that order stays the same. GetStageLockedState and
 * BuyStage work by stage name instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class MiscGameData
{

    /// <summary>
    /// Holds one entry per stage, at indices 0 to 11 in the order InitStageStates adds them; every
    /// entry starts locked.
    /// </summary>
    List<StateOfStages> stageLockedState;
    StateOfStages temp;
    bool isWonCurrentGame;

    /// <summary>
    /// Holds the same twelve names in the same order as stageLockedState.
    /// </summary>
    string[] areaNames = new string[12];

    public MiscGameData()
    {
        InitStageStates();
    }

    public bool IsWonCurrentGame { get => isWonCurrentGame; set => isWonCurrentGame = value; }



    /// <summary>
    /// Every stage starts locked. Reordering these additions changes which stage each server index
    /// refers to.
    /// </summary>
    void InitStageStates()
    {
        temp = new StateOfStages();
        stageLockedState = new List<StateOfStages>();

        temp.stageName = "MOTIJHEEL";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "MIRPUR";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "GULSHAN";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "BASHUNDHARA";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "OLDDHAKA";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "VINNOJOGOT";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "BARISHAL UNIVERSITY";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "CHITAGONG PORT";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "KHULNA MUSEUM";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "TRAINING INSTITUTE";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "RAJSHAHI UNIVERSITY";
        temp.isLocked = true;
        stageLockedState.Add(temp);

        temp.stageName = "AMJAD CLOCK";
        temp.isLocked = true;
        stageLockedState.Add(temp);



        areaNames[0] = "MOTIJHEEL";
        areaNames[1] = "MIRPUR";
        areaNames[2] = "GULSHAN";
        areaNames[3] = "BASHUNDHARA";
        areaNames[4] = "OLDDHAKA";
        areaNames[5] = "VINNOJOGOT";
        areaNames[6] = "BARISHAL UNIVERSITY";
        areaNames[7] = "CHITAGONG PORT";
        areaNames[8] = "KHULNA MUSEUM";
        areaNames[9] = "TRAINING INSTITUTE";
        areaNames[10] = "RAJSHAHI UNIVERSITY";
        areaNames[11] = "AMJAD CLOCK";


    }

    /// <summary>
    /// Searches by exact, case-sensitive name. A name that matches no stage is reported as locked.
    /// </summary>
    public bool GetStageLockedState(string areaName)
    {

        bool isLocked = true;

        for (int i = 0; i < stageLockedState.Count; i++)
        {
            StateOfStages temp = stageLockedState[i];

            if (temp.stageName == areaName)
            {
                isLocked = stageLockedState[i].isLocked;
                break;
            }



        }


        return isLocked;
    }


    /// <summary>
    /// Returns positions, not names: if MOTIJHEEL and GULSHAN are unlocked, the result is [0, 2].
    /// </summary>
    public List<int> UnlockedStageList()
    {

        List<int> temp = new List<int>();

        for(int i = 0; i < stageLockedState.Count; i++)
        {

            if(stageLockedState[i].isLocked == false)
            {
                temp.Add(i);
            }

        }

        return temp;

    }

    /// <summary>
    /// Uses each value in numList directly as a list index and marks that stage unlocked, keeping
    /// its name. An empty list changes nothing and a repeated index is harmless, but an index
    /// outside 0 to 11 throws ArgumentOutOfRangeException. Stages not in the list keep their
    /// current state, so this never re-locks anything. For example, [0, 2] unlocks MOTIJHEEL and
    /// GULSHAN, after which GetUnlockedStageNumber returns 2.
    /// </summary>
    public void SetStageDataFromServer(List<int> numList)
    {
        Debug.LogError(numList.Count);
         
        if(numList.Count>0)
        {
            for (int i = 0; i < numList.Count; i++)
            {
                int index = numList[i];
                Debug.LogError(index+" LOCKEKDDFHDSf");
                StateOfStages temp = new StateOfStages();
                temp.isLocked = false;
                temp.stageName = stageLockedState[index].stageName;
                stageLockedState[index] = temp;

                Debug.LogError(stageLockedState[index].isLocked+"   "+stageLockedState[index].stageName);
            }


        }
    }

    /// <summary>
    /// Unlocks the first stage whose name matches exactly; an unknown name leaves every stage
    /// unchanged.
    /// </summary>
    public void BuyStage(string stageName)
    {
        StateOfStages temp = new StateOfStages();

        for(int i =0;i<stageLockedState.Count;i++)
        {
            StateOfStages temp1 = stageLockedState[i];

            if(temp1.stageName== stageName)
            {
                temp.stageName = stageLockedState[i].stageName;
                temp.isLocked = false;

                stageLockedState[i] = temp;
                break;
            }

        }

    }

    /// <summary>
    /// Counts unlocked entries, which equals the length of UnlockedStageList.
    /// </summary>
    public int GetUnlockedStageNumber()
    {
       int stageNumber = 0;

        for(int i=0;i<stageLockedState.Count;i++)
        {
            if(!stageLockedState[i].isLocked)
            {
                stageNumber++;
            }
        }

        return stageNumber;
    }
}
