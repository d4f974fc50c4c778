/*
 * Collects GlobalChat entries in a list in the order they are added and hands back the most recent
 * one; nothing is ever removed.
 */
using System.Collections.Generic;

public class GlobalChatMessage
{
    List<GlobalChat> globalChatList;

    public GlobalChatMessage()
    {
        globalChatList = new List<GlobalChat>();
    }

    public void AddMessage(GlobalChat globalChat)
    {
        globalChatList.Add(globalChat);
    }

    public GlobalChat GetLastMessage()
    {
        // On an empty list Count - 1 is -1, so the indexer throws ArgumentOutOfRangeException.
        return globalChatList[globalChatList.Count - 1];
    }
}
