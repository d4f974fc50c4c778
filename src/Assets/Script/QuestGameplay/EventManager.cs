using System; using System.Collections.Generic; [Serializable] public class EventManager :IEventManager{

    private Dictionary<CoreData.Event, int> eventCount;

    /// <summary>
    /// Every enum value gets a 0 entry, so EventCompleted can index any defined event without a
    /// missing key.
    /// </summary>
    public EventManager()
    {
        eventCount = new Dictionary<CoreData.Event, int>();
        ResetEvents();
    }

    public void ResetEvents()
    {
        // Clearing first lets this run on a filled dictionary without Add throwing on duplicate
        // keys.
        eventCount.Clear();
        foreach (CoreData.Event e in Enum.GetValues(typeof(CoreData.Event)))
        {
            eventCount.Add(e, 0);
        }
    }
    //Increases a specified amount
    //Most events increase by 1
    //Some events increase more (Score)
    public void EventCompleted(CoreData.Event e, int amount = 1)
    {
        int count = eventCount[e];
        count += amount;
        eventCount[e] = count;
    }

    //Sets the event to that amount if greater than current amount
    public void EventCompletedIfGreater(CoreData.Event e, int amount = 1)
    {
        int count = eventCount[e];
        if (amount > count)
        {
            eventCount[e] = amount;
        }
    }

    //Returns the current amount or 0 if not in eventCount
    public int GetEventCount(CoreData.Event e)
    {
        if (eventCount.ContainsKey(e))
        {
            return eventCount[e];
        }
        else
        {
            return 0;
        }
    }

}
