/*
 * Contract for one named countdown: set or shorten its end time, check whether it has finished,
 * and read the seconds left.
 */
namespace CoreData
{
    public interface ITimerSubscriber
    {
        void SetExitTime(float time);
        string GetName();
        bool IsDone();
        void ReduceTime(int time);
        float GetRemainingTime();
    }
}
