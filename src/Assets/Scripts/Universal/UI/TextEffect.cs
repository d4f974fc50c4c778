/*
 * Counts a number shown in a TextMeshPro label toward a target with a stepped interpolation,
 * keeping the attached Animator enabled only while counting.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
[RequireComponent(typeof(Animator))]
public class TextEffect : MonoBehaviour
{
  public TextMeshProUGUI effectedText;
  float waitingTime;
  RectTransform rectTransform;
  RectTransform initialTransform;
  float initialX;
  float initialY;
  float destX;
  float destY;
  private float TOTAL_EFFECT_TIME = 1.2f;
  private Animator animator;

  private void Awake()
  {
    animator = GetComponent<Animator>();
    effectedText = GetComponent<TextMeshProUGUI>();
    rectTransform = GetComponent<RectTransform>();
    initialTransform = GetComponent<RectTransform>();
    initialX = rectTransform.localScale.x;
    initialY = rectTransform.localScale.y;
    destX = initialX + 0.1f;
    destY = initialY + 0.1f;
  }

  // Start is called before the first frame update
  void Start()
  {

  }

  public float TotalEffectTime
  {
    get
    {
      return TOTAL_EFFECT_TIME;
    }
    set
    {
      TOTAL_EFFECT_TIME = value;
    }
  }

  public void StartTextEffect(int currentValue, int destValue,
      TextEffectType textEffectType)
  {
    // Stopping earlier routines lets a new call replace a count still in progress.
    StopAllCoroutines();
    effectedText.text = currentValue.ToString();
    StartCoroutine(StartEffectRoutine(currentValue, destValue, textEffectType));
  }

  IEnumerator StartEffectRoutine(int currentValue, int destValue,
      TextEffectType textEffectType)
  {
    animator.enabled = true;
    waitingTime = 0f;

    if (textEffectType == TextEffectType.INCREASE)
    {
      // Each step adds one frame's deltaTime to waitingTime, waits 0.07 s, then lerps from the
      // last integer value. For example, 100 to 200 with deltaTime 0.016 gives 101.6 (shows 102),
      // then 104.168 (shows 105). Once within 2 of the target the text snaps to it, and a start
      // already within 2 never enters the loop.
      while (waitingTime < TOTAL_EFFECT_TIME && currentValue < destValue - 2)
      {
        waitingTime += Time.deltaTime;

        yield return new WaitForSeconds(0.070f);
        var value = Mathf.Lerp(currentValue * 1f, destValue * 1f, waitingTime);
        currentValue = (int)value;
        effectedText.text = Mathf.CeilToInt(value).ToString();

        if (currentValue >= destValue - 2)
        {
          currentValue = destValue;
          effectedText.text = destValue.ToString();
          yield return null;
        }
      }
    }
    else
    {
      // There is no snap here: the loop ends when the value reaches the target or when the time
      // cap is hit, leaving the last rounded-up value shown.
      while (waitingTime < TOTAL_EFFECT_TIME && currentValue > destValue)
      {
        waitingTime += Time.deltaTime;

        yield return new WaitForSeconds(0.070f);
        var value = Mathf.Lerp(currentValue * 1f, destValue * 1f, waitingTime);
        currentValue = (int)value;
        effectedText.text = Mathf.CeilToInt(value).ToString();
      }
    }

    animator.enabled = false;
  }
}
