// Callers outside CoreData name CentralTimer without a using (DataManager.cs, ChestPopUpController.cs...).
global using CentralTimer = CoreData.CentralTimer;

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace CoreData
{
    /// <summary>
    /// Singleton registry of named countdowns, kept in one dictionary. SaveData writes the whole
    /// dictionary to a binary file, and LoadData merges the file into memory once.
    /// </summary>
    public class CentralTimer : ICentralTimer
    {
        /// <summary>
        /// Appended to Application.persistentDataPath to form the full file path.
        /// </summary>
        private const string centralTimerDat = "/centralTimer.dat";

        /// <summary>
        /// Created on the first GetCentralTimer call and kept for the life of the process.
        /// </summary>
        private static CentralTimer centralTimer;

        private Dictionary<string, ITimerSubscriber> subscribers;
        /// <summary>
        /// Becomes true only after a file has actually been read.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// Private, so instances can only come from GetCentralTimer.
        /// </summary>
        private CentralTimer()
        {
            this.subscribers = new Dictionary<string, ITimerSubscriber>();
        }

        public static ICentralTimer GetCentralTimer()
        {
            if (centralTimer == null)
            {
                centralTimer = new CentralTimer();
            }

            return centralTimer;
        }

        public bool HasExistingSubscriber(string name)
        {
            return this.subscribers.ContainsKey(name);
        }

        public ITimerSubscriber GetSubscriber(string name)
        {
            // Throws KeyNotFoundException for an unknown name, so callers check
            // HasExistingSubscriber first.
            return this.subscribers[name];
        }

        public void AddSubscriber(ITimerSubscriber subscriber)
        {
            // Index assignment replaces any subscriber that has the same name instead of throwing,
            // as Add would.
            this.subscribers[subscriber.GetName()] = subscriber;
        }

        public void RemoveSubscriber(string name)
        {
            // Removing a name that is not present does nothing.
            this.subscribers.Remove(name);
        }

        public void SaveData()
        {
            // Every stored subscriber must be marked [Serializable] for BinaryFormatter to write
            // it.
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create overwrites any earlier file.
            FileStream file = File.Create(Application.persistentDataPath + centralTimerDat);
            bf.Serialize(file, this.subscribers);
            file.Close();
        }

        // The timers in memory are the latest; the saved ones are read in once, at the first load.
        public void LoadData()
        {
            // A missing file leaves isLoaded false, so a later call tries again; once a file has
            // been read, later calls return here.
            if (this.isLoaded || !File.Exists(Application.persistentDataPath + centralTimerDat))
            {
                return;
            }

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + centralTimerDat, FileMode.Open);
            Dictionary<string, ITimerSubscriber> saved = (Dictionary<string, ITimerSubscriber>)bf.Deserialize(file);
            file.Close();

            // On a key clash the entry in memory wins and the saved one is dropped.
            foreach (KeyValuePair<string, ITimerSubscriber> pair in saved)
            {
                if (!this.subscribers.ContainsKey(pair.Key))
                {
                    this.subscribers.Add(pair.Key, pair.Value);
                }
            }

            this.isLoaded = true;
        }

        public string GetHourMinuteFormat(string name)
        {
            // Throws for an unknown name; the remaining time is never negative.
            TimeSpan remaining = TimeSpan.FromSeconds(this.subscribers[name].GetRemainingTime());
            // TotalHours is cut down to a whole number and seconds are dropped: 5400 s gives "1h
            // 30m", 90000 s gives "25h 0m", and 59 s gives "0h 0m".
            return string.Format("{0}h {1}m", (int)remaining.TotalHours, remaining.Minutes);
        }
    }
}
