/*
 * A named countdown stored as an absolute local end time, not as a duration. Because of that, the
 * time left keeps falling while the app is closed. The end time also survives the binary save in
 * CentralTimer, since this is the object that gets stored.
 */
using System;

namespace CoreData
{
    /// <summary>
    /// Required because CentralTimer.SaveData writes these objects with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class TimerSubscriber : ITimerSubscriber
    {
        private string name;
        private DateTime exitTime;

        public TimerSubscriber(string name, float time)
        {
            this.name = name;
            this.SetExitTime(time);
        }

        public void SetExitTime(float time)
        {
            // time is in seconds from the moment of the call; 3600 sets the end one hour ahead of
            // DateTime.Now.
            this.exitTime = DateTime.Now.AddSeconds(time);
        }

        public string GetName()
        {
            return this.name;
        }

        public bool IsDone()
        {
            return DateTime.Now >= this.exitTime;
        }

        public void ReduceTime(int time)
        {
            // A positive value moves the end earlier; 600 takes ten minutes off the wait.
            this.exitTime = this.exitTime.AddSeconds(-time);
        }

        public float GetRemainingTime()
        {
            // Clamped to 0 once the end time has passed.
            return Math.Max(0f, (float)(this.exitTime - DateTime.Now).TotalSeconds);
        }
    }
}
