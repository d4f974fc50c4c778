/*
 * Declares callback contracts that UI objects implement to receive back, confirm or cancel,
 * button, home-menu, purchase, video-finished and field-setup events. It also declares a counter
 * keyed by CoreData.Event, the type QuestDef uses for eventType.
 */
using UnityEngine;

public interface IBackButtonSubscriber
{
    void BackPressed();
}

public interface IConfirmUser
{
    void ConfirmPressed();
    void CancelPressed();
}

public interface IButtonClickUser
{
    void ButtonClicked(string stringValue);
}

public interface IHomeButtonUser
{
    void ButtonClicked(HomeSceneButtonState homeSceneState);
}

public interface IPechaBuyUser
{
    void GPButtonPressed();
    void NumberConfirm();
    void CodeConfirm();
}

public interface IHUDBackUser
{
    void HudBackPressed();
}

public interface IVideoUser
{
    void VideoCompleted();
}

public interface ICustomFSUser
{
    void ApplyFieldSetup(Vector2[] fielderPositions);
}

public interface IEventManager
{
    void ResetEvents();
    /// <summary>
    /// The default amount of 1 is compiled into each caller, so changing it here affects only
    /// callers that are rebuilt.
    /// </summary>
    void EventCompleted(CoreData.Event e, int amount = 1);
    void EventCompletedIfGreater(CoreData.Event e, int amount = 1);
    int GetEventCount(CoreData.Event e);
}
