/*
 * Pack shop panel. Activate waits half a second, shows the holder, and fills each PechaItem with
 * the pack at the same index. It starts their entry animations 0.1 seconds apart, then registers
 * for HUD back and device back. Deactivate reverses this: exit animations run in reverse order,
 * shop home entry returns, both back subscriptions are popped, and the holder is hidden.
 */
using System. Collections;
using System. Collections. Generic;
using UnityEngine;
using UnityEngine. UI;
using UnityEngine. Analytics;

public class PechaBuyController : MonoBehaviour, IHUDBackUser,IBackButtonSubscriber {
    public GameObject pechaBuyHolder;
    private ShopDataFactory shopDataFactory;
    public List<PechaItem> pechaItemList;
    private ShopHomeControllerNew shopHomeController;
    private int ANIM_ENTRY = Animator. StringToHash ("Entry");
    private int ANIM_EXIT = Animator. StringToHash ("Exit");

    void Awake () {
        shopDataFactory = GameController. Controller (). DataManager. ShopDataFactory;
        shopHomeController = GetComponent<ShopHomeControllerNew> ();
    }

    void Start () {}
    public void ShowPechaPopUp () {}
    public void ActivatePechaBuy () {
        StartCoroutine (Activate ());
    }

    private IEnumerator Activate () {
        yield return Waitings.WAIT_POINT_FIVE;
        pechaBuyHolder. SetActive (true);
        SetPechaData ();
        for (int i = 0; i < pechaItemList. Count; i++) {
            pechaItemList[i]. AnimEntry ();
            yield return Waitings.WAIT_POINT_ONE;
        }
        // The subscriptions are added only after every item has started its entry animation.
        HUD. Controller (). PushBackSubscriber (this);
        BackButtonController. backController. AddSubscriber(this);
        yield return Waitings.WAIT_POINT_THREE;
        yield return Waitings.END_OF_FRAME;
    }

    internal void ActivateAllParticle () {}
    /// <summary>
    /// Packs are matched to items by position, so the pack list needs at least as many entries as
    /// pechaItemList.
    /// </summary>
    private void SetPechaData () {
        for (int i = 0; i < pechaItemList. Count; i++) {
            pechaItemList[i]. SetInfo (shopDataFactory. GetPechaPackList () [i], this);
        }
    }

    public void HudBackPressed () {
        StartCoroutine (Deactivate ());
    }

    IEnumerator Deactivate () {
        // Items leave in reverse order, so the last one in is the first one out.
        for (int i = pechaItemList. Count - 1; i >= 0; i--) {
            pechaItemList[i]. AnimExit ();
            yield return Waitings.WAIT_POINT_ONE;
        }
        yield return Waitings.WAIT_POINT_THREE;
        // The shop home entry runs while the holder is still shown; the holder is hidden only
        // after the back subscriptions are popped and a further short wait.
        shopHomeController. ShopItemEntry ();
        HUD. Controller (). PopBackSubscriber ();
        BackButtonController.backController.PopBackButtonSubscriber();
        yield return Waitings.WAIT_POINT_ONE;
        pechaBuyHolder. SetActive (false);
    }
    public void BackPressed ()
    {
        StartCoroutine(Deactivate());
    }
}
