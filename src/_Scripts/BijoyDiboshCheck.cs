/*
 * Turns every object in flagsList on when Start runs in December through March, and off in any
 * other month, reading the device's local clock once per scene load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BijoyDiboshCheck : MonoBehaviour
{
    public List<GameObject> flagsList;
    // Start is called before the first frame update
    void Start()
    {
        // Month 12 or months 1 to 3 pass, so March (3) shows the flags while April (4) hides them.
        if (DateTime.Now.Month ==12 || (DateTime.Now.Month >= 1 && DateTime.Now.Month < 4))
        {
            Debug.Log("month : Dec");
            ShowFlags();
        }
        else
        {
            Debug.Log("month : not Dec");
            DoNotShowFlags();
        }

        
    }

    void ShowFlags()
    {
        for (int i=0; i < flagsList.Count; i++)
        {
            flagsList[i].SetActive(true);
        }
         
    }

    void DoNotShowFlags()
    {
        for (int i = 0; i < flagsList.Count; i++)
        {
            flagsList[i].SetActive(false);
        }
    }
}
