/*
 * Provides global and private chat notification channels. Each has a public raise method that
 * calls a protected virtual invoker, so subclasses can change how the event is delivered.
 * GamesparkEventManager holds handlers whose signatures match those delegates; they ignore the
 * message and refresh the matching chat box in the friend list popup.
 */
using UnityEngine;


public class GamesparkEvent
{
    public delegate void GlobalMessageEventHandler(GlobalChat message);
    public event GlobalMessageEventHandler globalMessageEventHandler;

    public void GlobalMessageCallEvent(GlobalChat message)
    {
        GlobalMessageCalled(message);
    }

    protected virtual void GlobalMessageCalled(GlobalChat message)
    {
        // Copying to a local before the null check keeps a handler removed in between from
        // becoming a null call; with no subscribers nothing is invoked.
        GlobalMessageEventHandler handler = globalMessageEventHandler;
        if (handler != null)
            handler(message);
    }



    public delegate void PrivateMessageEventHandler(PrivateChatMessage privateChatMessage);
    public event PrivateMessageEventHandler privateMessageEventHandler;

    public void PrivateMessageCallEvent(PrivateChatMessage privateChatMessage)
    {
        PrivateMessageCalled(privateChatMessage);
    }

    protected virtual void PrivateMessageCalled(PrivateChatMessage privateChatMessage)
    {
        PrivateMessageEventHandler handler = privateMessageEventHandler;
        if (handler != null)
            handler(privateChatMessage);
    }
}

public class GamesparkEventManager
{
    public void GlobalMessageCalled(GlobalChat message)
    {
        UniversalPopUp.Controller().friendListController.chattingController.UpdateChatBox();
    }

    public void PrivateMessageCalled(PrivateChatMessage privateChatMessage)
    {
        UniversalPopUp.Controller().friendListController.privateChattingController.UpdateChatBox();
    }
}
