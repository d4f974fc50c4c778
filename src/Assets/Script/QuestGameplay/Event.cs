/*
 * Lists the gameplay event kinds, from scoring runs to buying a bat.
 */
namespace CoreData
{
    public enum Event
    {
        SCORE_RUNS,
        TAKING_WICKETS,
        WIN_PVP_MATCH,
        PLAY_PVP_MATCH,
        PLAY_QUICK_MATCH,
        HIT_FOUR,
        HIT_SIX,
        BUY_BAT
    }
}
