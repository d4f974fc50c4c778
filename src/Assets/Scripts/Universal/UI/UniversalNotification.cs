/*
 * Pops a chest notification when a chest timer tracked in the notification dictionary has
 * finished. The first instance to wake becomes the static controller returned by Contoller().
 * StartChecking then polls CheckNotification every 4 seconds after a 4-second delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UniversalNotification : MonoBehaviour
{
  private static UniversalNotification controller;

  public GameObject holder;
  public Image notifyImage;
  public Animator chestNotifyAnimator;
  private int ANIM_ENTRY = Animator.StringToHash("Entry");
  private int ANIM_EXIT = Animator.StringToHash("Exit");

  public static UniversalNotification Contoller() => controller;

  private void Awake()
  {
    if (controller == null)
    {
      controller = this;
    }
  }

  // Start is called before the first frame update
  void Start()
  {

  }

  /// <summary>
  /// Each call schedules its own repeating poll.
  /// </summary>
  public void StartChecking()
  {
    InvokeRepeating("CheckNotification", 4f, 4f);
  }


  private void ShowChestNotification()
  {
    holder.SetActive(true);
    StartCoroutine(ShowAndHide());
  }

  /// <summary>
  /// Runs the entry trigger, WAIT_TWO, the exit trigger, WAIT_ONE, then hides the holder; several
  /// finished chests in one poll each start their own run.
  /// </summary>
  private IEnumerator ShowAndHide()
  {
    chestNotifyAnimator.SetTrigger(ANIM_ENTRY);
    yield return Waitings.WAIT_TWO;
    chestNotifyAnimator.SetTrigger(ANIM_EXIT);
    yield return Waitings.WAIT_ONE;
    holder.SetActive(false);
  }

  private void CheckNotification()
  {
    // The full chest scan repeats once per dictionary entry, and the count is re-read on each
    // pass, so removals shorten the outer loop.
    for (var j = 0; j <
        GameController.Controller().DataManager.NotificationDictionary
            .GetDictionary.Count; j++)
    {
      foreach (ChestType i in System.Enum.GetValues(typeof(ChestType)))
      {
        var valence = GameController.Controller().DataManager
        .NotificationDictionary.GetKeyValuePair(i.ToString());

        // An entry notifies only if its timer is registered and done; it is then removed from the
        // dictionary.
        if (valence.generatedKey != null)
        {
          var value =
            CentralTimer.GetCentralTimer().HasExistingSubscriber(valence
              .timerKey);

          if (value &&
              CentralTimer.GetCentralTimer()
                  .GetSubscriber(valence.timerKey)
                  .IsDone())
          {
            ShowChestNotification();

            if (GameController.Controller().DataManager
                    .NotificationDictionary.GetDictionary
                    .ContainsKey(valence))
            {
              GameController.Controller().DataManager
                  .NotificationDictionary.GetDictionary
                  .Remove(valence);
            }
          }
        }
      }
    }
  }
}
