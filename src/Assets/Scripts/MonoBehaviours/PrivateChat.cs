/*
 * Keeps chat messages in two independent stores. One maps a user ID to that user's messages in the
 * order they were added. The other maps a hosting user ID to messages keyed by a common ID. Each
 * Add method creates the inner collection on a user's first message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrivateChat 
{
    Dictionary<string, List<string>> privateChatDictionary;
    public Dictionary<string, List<string>> PrivateChatDictionary { get => privateChatDictionary; set => privateChatDictionary = value; }

    Dictionary<string, Dictionary<string, string>> allMessageByUser;

    public Dictionary<string, Dictionary<string, string>> AllmMessageByUser { get => allMessageByUser; set => allMessageByUser = value; }

    public PrivateChat() {

        privateChatDictionary = new Dictionary<string, List<string>>();
        allMessageByUser = new Dictionary<string, Dictionary<string, string>>();
}


    /// <summary>
    /// Dictionary.Add throws if this host already has a message under the same commonID.
    /// </summary>
    public void AddMessageToAll(string hostedUserID,string commonID,string message)
    {
        if (allMessageByUser.ContainsKey(hostedUserID))
        {
            Dictionary<string, string> temp = allMessageByUser[hostedUserID];
            temp.Add(commonID, message);
        }
        else
        {
            Dictionary<string, string> temp = new Dictionary<string, string>();
            temp.Add(commonID, message);
            allMessageByUser.Add(hostedUserID, temp);
        }
    }

    /// <summary>
    /// Returns null for an unknown user rather than an empty dictionary.
    /// </summary>
    public Dictionary<string,string> GetAllMessageRelatedToUserID(string userID)
    {
        if (allMessageByUser.ContainsKey(userID))
        {
            return allMessageByUser[userID];
        }

        return null;
    }


    public void AddNewMessage(string userID,string message)
    {
        if(privateChatDictionary.ContainsKey(userID))
        {
            List<string> temp = privateChatDictionary[userID];
            temp.Add(message);
            Debug.LogError(temp.Count);
        }
        else
        {
            List<string> temp = new List<string>();
            temp.Add(message);
            privateChatDictionary.Add(userID,temp);
            Debug.LogError(temp.Count);
        }
    }

    /// <summary>
    /// Indexes directly, so an unknown userID throws KeyNotFoundException. GetAllMessagebyUser
    /// returns null instead and can be checked first.
    /// </summary>
    public int GetMessageCount(string userID)
    {
        return privateChatDictionary[userID].Count;
    }



    /// <summary>
    /// The last element is the most recent message added for this user; an unknown user throws
    /// KeyNotFoundException.
    /// </summary>
    public string GetLastMessage(string userID)
    {
        return privateChatDictionary[userID][privateChatDictionary[userID].Count - 1];
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller alter the stored history.
    /// Returns null for an unknown user.
    /// </summary>
    public List<string> GetAllMessagebyUser(string userID)
    {
        if(privateChatDictionary.ContainsKey(userID))
        {
            return privateChatDictionary[userID];
        }

        return null;
    }
}
