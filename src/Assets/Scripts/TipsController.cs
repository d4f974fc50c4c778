/*
 * Runs a scrolling tip ticker. SelectTips picks one of three categories at random. A category
 * coroutine swaps the header with the out and in animator triggers and chooses a random tip from
 * its list. TextRoutine then scrolls the text to the left. Once the text has moved past half its
 * width, scrolling stops and SelectTips runs again, so tips keep cycling.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using System.Collections;

public class GameTipController : MonoBehaviour
{
    public GameObject holder;
    public TextMeshProUGUI headerText;
    public TextMeshProUGUI tipsText;
    public RectTransform textTransform;
    public float scrollSpeed;
    public Animator headerAnimator;
    Vector3 startPostion;
    bool isStartMovingText;

    /// <summary>
    /// Filled from GameTip when the component is created.
    /// </summary>
    string[] battingTipList = { GameTip.BATTING_TIP_1, GameTip.BATTING_TIP_2, GameTip.BATTING_TIP_3 };
    string[] bowlingTipList = { GameTip.BOWLING_TIP_1, GameTip.BOWLING_TIP_2, GameTip.BOWLING_TIP_3 };
    string[] generalTipList = { GameTip.GENERAL_TIP_1, GameTip.GENERAL_TIP_2 };

    /// <summary>
    /// Trigger hashes are computed once, so SetTrigger does not hash the names on each call.
    /// </summary>
    readonly int OUT = Animator.StringToHash("out");
    readonly int IN = Animator.StringToHash("in");

    public void SelectTips()
    {
        holder.SetActive(true);
        // The integer Random.Range excludes its upper bound, so index is 0, 1 or 2, one per case
        // below.
        int index = Random.Range(0, 3);
        switch (index)
        {
            case 0:
                StartCoroutine(BattingTipsRoutine());
                break;
            case 1:
                StartCoroutine(BowlingTipsRoutine());
                break;
            case 2:
                StartCoroutine(GeneralTipsRoutine());
                break;

        }
    }

    IEnumerator GeneralTipsRoutine()
    {
        headerAnimator.SetTrigger(OUT);
        yield return Waitings.END_OF_FRAME;

        headerText.text = "Game Tips";
        headerAnimator.SetTrigger(IN);
        yield return Waitings.END_OF_FRAME;
        tipsText.text = generalTipList[Random.Range(0, generalTipList.Length)];
        // The start position is taken after the new text is set; its y and z are kept fixed while
        // x scrolls.
        startPostion = textTransform.position;
        isStartMovingText = true;
        StartCoroutine(TextRoutine());
        Debug.LogError(tipsText.preferredWidth);
    }
    IEnumerator BowlingTipsRoutine()
    {
        headerAnimator.SetTrigger(OUT);
        yield return Waitings.END_OF_FRAME;

        headerText.text = "Bowling Tips";
        headerAnimator.SetTrigger(IN);
        yield return Waitings.END_OF_FRAME;
        tipsText.text = bowlingTipList[Random.Range(0, bowlingTipList.Length)];
        startPostion = textTransform.position;
        isStartMovingText = true;
        StartCoroutine(TextRoutine());
        Debug.LogError(tipsText.preferredWidth);
    }
    IEnumerator BattingTipsRoutine()
    {
        headerAnimator.SetTrigger(OUT);
        yield return Waitings.END_OF_FRAME;

        headerText.text = "Batting Tips";
        headerAnimator.SetTrigger(IN);
        yield return Waitings.END_OF_FRAME;
        tipsText.text = battingTipList[Random.Range(0, battingTipList.Length)];
        startPostion = textTransform.position;
        isStartMovingText = true;
        StartCoroutine(TextRoutine());
        Debug.LogError(tipsText.preferredWidth);
    }

    IEnumerator TextRoutine()
    {
        // The width is read once, from the preferred width of the tip just set.
        float width = tipsText.preferredWidth;
        float scrollPosition = -58;
        while (isStartMovingText)
        {
            // x starts at 58 and falls as scrollPosition grows. C# % keeps the dividend's sign, so
            // x runs from 0 to -width and wraps back to 0 each time scrollPosition passes a
            // multiple of width.
            textTransform.position = new Vector3(-scrollPosition % width, startPostion.y, startPostion.z);
            // Moves 7 times scrollSpeed units per second.
            scrollPosition += scrollSpeed * 7 * Time.deltaTime;
            if (textTransform.anchoredPosition.x < -(width / 2))
            {
                // Clearing the flag lets this loop end, and SelectTips starts the next tip, whose
                // routine sets the flag again before it scrolls.
                isStartMovingText = false;
                scrollPosition = -58;     
                SelectTips();
            }
            yield return Waitings.END_OF_FRAME;
        }
    }
}
/// <summary>
/// Tip strings, copied into the three arrays of GameTipController.
/// </summary>
public class GameTip
{
    public static string BATTING_TIP_1 = "The more you pull pack, the more powerful your shots will be.";
    public static string BATTING_TIP_2 = "The more powerful your shots are, the less accurate they will be.";
    public static string BATTING_TIP_3 = "Hit CNG's,windows, and many other objects with your shots to discover special events.";

    public static string BOWLING_TIP_1 = "Change your length to confuse the batsman!";
    public static string BOWLING_TIP_2 = "Changing ball speeds is a great way to confuse the batsman!";
    public static string BOWLING_TIP_3 = "Don't repeat the same ball all the time.";

    public static string GENERAL_TIP_1 = "Always buy super stack shot before matches! You never know when you may need it.";
    public static string GENERAL_TIP_2 = "Play super stack shots at an angle to maximize score.";
}
