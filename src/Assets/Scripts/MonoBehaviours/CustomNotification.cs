/*
 * Stores notifications as keys mapped to an item type string. AddKey stamps each notification with
 * a fresh six-character code before storing it. GetKeyValuePair finds a notification by its item
 * type through a linear scan.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NotificationDictionary
{


    Dictionary<NotifyStruct, string> notificationDictionary;

    public Dictionary<NotifyStruct, string> GetDictionary
    {
        get => notificationDictionary;

    }


    public NotificationDictionary()
    {
        notificationDictionary = new Dictionary<NotifyStruct, string>();

    }

    /// <summary>
    /// Sets generatedKey on the passed notification first, so the stored key carries the code.
    /// Dictionary.Add throws if an equal key is already present.
    /// </summary>
    public void AddKey(NotifyStruct notifyStruct,string itemType)
    {
         notifyStruct.generatedKey = GenerateOTP();
        notificationDictionary.Add(notifyStruct, itemType);
    }

    public NotifyStruct GetKeyValuePair(string value)
    {
        NotifyStruct notifyStruct = KeyByValue(notificationDictionary, value);

        return notifyStruct;





    }


    /// <summary>
    /// Returns the first key whose value matches, or a new default NotifyStruct rather than null
    /// when nothing matches. When several keys share a value, the dictionary's enumeration order
    /// decides which one is found first.
    /// </summary>
    protected NotifyStruct KeyByValue(Dictionary<NotifyStruct, string> dict, string val)
    {
        NotifyStruct key = new NotifyStruct();

        foreach (KeyValuePair<NotifyStruct, string> pair in dict)
        {
            if (pair.Value == val)
            {
                key = pair.Key;


                break;
            }
        }

        return key;
    }




    /// <summary>
    /// The pool is digits followed by upper-case letters, lower-case letters and digits again, 72
    /// characters in all, so each draw favours a digit twice as much as a letter. Random.Range
    /// excludes its upper bound, giving indices 0 to 71. A draw repeats while the character is
    /// already in the result, so all six characters are distinct.
    /// </summary>
    protected string GenerateOTP()
    {
        string password = string.Empty;
        string allowedChars = "";

        allowedChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        allowedChars += "abcdefghijklmnopqrstuvwxyz";
        allowedChars += "1234567890";

        string otp = "1234567890";
        otp += allowedChars;

        int length = 6;

        for(int i = 0; i < length; i++)
        {
            string temp = string.Empty;
            do
            {
                int randNum = UnityEngine.Random.Range(0, otp.Length);

                temp = otp.ToCharArray()[randNum].ToString();
            }
            while (password.IndexOf(temp) != -1);

            password += temp;
        }





        return password;

    }




}
