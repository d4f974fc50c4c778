// Stand-in for UnityEngine.EventSystems: UIBehaviour, the event data and EventTrigger, whose entries'
// callbacks run when the start program raises a pointer event on it (a thrown exception is logged, as
// Unity's ExecuteEvents does).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }

        internal static void Execute(Action handler)
        {
            try { handler(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] List<Entry> m_Delegates = new List<Entry>();

        public List<Entry> triggers
        {
            get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
            set { m_Delegates = value; }
        }

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in new List<Entry>(triggers))
                if (entry.eventID == id && entry.callback != null)
                    UIBehaviour.Execute(() => entry.callback.Invoke(eventData));
        }

        /// <summary>
        /// Only pointer down and up are dispatched here; Unity's EventTrigger also handles enter,
        /// exit, click and the other types, so entries for those never run.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
    }
}
