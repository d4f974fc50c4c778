/*
 * Recycles the buttons of a horizontal scroller. Each frame it tracks one button. Once that
 * button's x is left of the left marker, the button is moved to the last sibling position and
 * tracking moves to the next button, wrapping after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemHolderScroller : MonoBehaviour
{
    public Button[] buttons;
    private Transform[] items;
    private ScrollRect scrollRect;

    public Transform left;
    public Transform right;
    int count;
    int counter;


   
    private void Awake()
    {
        InitItemsRects();
    }

    // Start is called before the first frame update
    void Start()
    {
        count = buttons.Length;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 point = left.position;

        if (items[counter].position.x < point.x)
        {
            SetSiblingIndexLast(items[counter]);
            counter++;
        }

        if (counter >= count)
        {
            counter = 0;
        }
    }

    private void InitItemsRects()
    {
        items = new Transform[buttons.Length];
        // i holds the button count while glen walks the indices.
        for (int i = buttons.Length, glen = 0; glen < i; glen++)
        {
            items[glen] = buttons[glen].GetComponent<Transform>();
        }
    }

    private void SetSiblingIndexLast(Transform sibling)
    {
        sibling.SetAsLastSibling();
    }

    private void SetSiblingIndexfirst(Transform sibling)
    {
        sibling.SetAsFirstSibling();
    }
}
