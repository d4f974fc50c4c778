/*
 * Bundles one ball's HUD data: both batsmen, the bowler, innings totals and turn flags.
 */
using Minigame;

public struct MinigameUiInput
{
    public Batsman striker;
    public Batsman nonStriker;
    public Minigame.Bowler bowler;
    public InningsInfo inningsInfo;
    public bool isFreeHit;
    public bool isMyTurn;
}
