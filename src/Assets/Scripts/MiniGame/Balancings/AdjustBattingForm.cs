/*
 * Raises a batsman's contact by 6 for each full 5 balls faced, counting at most 30 balls, so the
 * gain tops out at 36 (17 balls give +18), and caps the result at 100.
 */
using UnityEngine;
using Minigame;

public class AdjustBattingForm
{
    private const int BALL_COUNT = 5;
    private const int CONTACT_INCREASE = 6;
    private const int BALL_LIMIT = 30;

    public Minigame.Batsman GetAdjustedBatsman(Minigame.Batsman striker)
    {
        int ballFacedUsed = Mathf.Min(striker.ballFaced, BALL_LIMIT);
        int extraContactPoint = (ballFacedUsed / BALL_COUNT) * CONTACT_INCREASE;

        striker.contact = striker.contact + extraContactPoint;
        striker.contact = Mathf.Min(striker.contact, 100);

        return striker;
    }
}
