/*
 * Lets a UI fielder marker be dragged with the pointer. Pointer-down and pointer-up entries added
 * to the EventTrigger switch a dragging flag, and Update moves the marker to the mouse while it is
 * set. The setup panel reads and writes the marker through its RectTransform local position.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAbleFielder : MonoBehaviour 
{
    RectTransform rectTransform;
    EventTrigger eventTrigger;
    bool dragging;
    void Awake()
    {
        // Both components must be on the same object, because Start adds to the EventTrigger and
        // the position methods use the RectTransform.
        eventTrigger = GetComponent<EventTrigger>();
        rectTransform = GetComponent<RectTransform>();
    }
    void Start()
    {
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerDown;
        entry1.callback.AddListener((data) => { PointerDown(); });
        eventTrigger.triggers.Add(entry1);

        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerUp;
        entry2.callback.AddListener((data) => { PointerUp(); });
        eventTrigger.triggers.Add(entry2);
    }
    
    void SetRandomPosition()
    {
        Vector3 pos = new Vector3(
            UnityEngine.Random.Range(
                CustomFieldSetupController.instance.minX,
                CustomFieldSetupController.instance.maxX
                ),
            UnityEngine.Random.Range(
                CustomFieldSetupController.instance.minY,
                CustomFieldSetupController.instance.maxY
                ),
            0
            );
        rectTransform.localPosition = pos;
    }
    void Update()
    {
        // Dragging writes the world position, while the controller's get and set methods use local
        // position.
        if(dragging)
            transform.position = Input.mousePosition;
    }
    void PointerDown()
    {
        dragging = true;
    }
    void PointerUp()
    {
        dragging = false;
    }
    public Vector3 GetLocalPosition()
    {
        return rectTransform.localPosition;
    }
    public void SetPosition(Vector3 position)
    {
        rectTransform.localPosition = position;
    }
}
