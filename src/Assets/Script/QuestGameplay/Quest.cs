/*
 * Describes one daily quest: which event to count, the target amount, its rewards, and whether its
 * reward has been taken. Progress isn't stored here; IsCompleted and GetProgressText read the
 * current count from an IEventManager each time.
 */
using System; using System.Collections; using System.Collections.Generic; using UnityEngine; [Serializable] public class Quest {

    [SerializeField]
    private string name;
    [SerializeField]
    private string description;
    [SerializeField]
    private int coinReward;
    private int velrolorReward;
    [SerializeField]
    private CoreData.Event eventType;
    [SerializeField]
    private int amount;
    [SerializeField]
    private CoreData.QuestType questType;
    [SerializeField]
    private bool isCollected;
    [SerializeField]
    private QuestLevel questLevel;



    public Quest(CoreData.Event e, CoreData.QuestType questType)
    {
        eventType = e;
        this.questType = questType;
        isCollected = false;
    }

    public QuestLevel QuestLevel { get => questLevel; set => questLevel = value; }
    public string Name { get => name; set => name = value; }
    public string Description { get => description; set => description = value; }
    public int CoinReward { get => coinReward; set => coinReward = value; }
    public int VelrolorPoint { get => velrolorReward; set => velrolorReward = value; }
    public int Amount { get => amount; set => amount = value; }
    public bool IsCollected { get => isCollected; set => isCollected = value; }
    public CoreData.QuestType QuestType { get => questType;  }

    public bool IsCompleted(IEventManager eventManager)
    {
        // Reaching the target is enough: with an amount of 5, a count of 5 completes the quest.
        if (eventManager.GetEventCount(eventType) >= amount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //Returns a string in the form of a fraction
    public string GetProgressText(IEventManager eventManager)
    {
        int count = eventManager.GetEventCount(eventType);
        // The count isn't capped, so a count of 7 against an amount of 5 reads "7/5".
        return count + "/" + amount;
    }

    /// <summary>
    /// Marks only that the reward was taken; completion is checked separately.
    /// </summary>
    public void Collected()
    {
        isCollected = true;
    }
}
