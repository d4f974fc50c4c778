/*
 * Contract for a shared registry of named timers: lookup, add and remove by name, saving and
 * loading, and an hours-and-minutes display string.
 */
namespace CoreData
{
    public interface ICentralTimer
    {
        bool HasExistingSubscriber(string name);
        ITimerSubscriber GetSubscriber(string name);
        void AddSubscriber(ITimerSubscriber subscriber);
        void RemoveSubscriber(string name);
        void SaveData();
        void LoadData();
        string GetHourMinuteFormat(string name);
    }
}
