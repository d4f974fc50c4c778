/*
 * Keeps a player's match counters, cumulative runs and best scores for two modes, PvP and quick
 * match, with the time each best score was set. The Is...HighScore checks only compare. A caller
 * records a new best through the matching Set...HighScoreAndTime method, which also stamps
 * DateTime.Now.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerStats 
{
    [SerializeField]
    int totalMatchPlayed;

    public int TotalMatchPlayed { get => totalMatchPlayed; set => totalMatchPlayed = value; }

    [SerializeField]
    int matchWon;

    public int MatchWon { get => matchWon; set => matchWon = value; }

    [SerializeField]
    int matchLoss;

    public int MatchLoss { get => matchLoss; set => matchLoss = value; }

    [SerializeField]
    int pvpHighestScore;

    public int PvpHighestScore { get => pvpHighestScore; set => pvpHighestScore = value; }

    [SerializeField]
    int totalPvpRun;

    public int TotalPvpRun { get => totalPvpRun; set => totalPvpRun = value; }

    [SerializeField]
    DateTime highScoreTime;

    public DateTime HighScoreTime { get => highScoreTime; set => highScoreTime = value; }

    [SerializeField]
    int totalQuickMatchPlayed;

    public int TotalQuickMatchPlayed { get => totalQuickMatchPlayed; set => totalQuickMatchPlayed = value; }


    [SerializeField]
    int quickHighestScore;

    public int QuickHighestScore { get => quickHighestScore; set => quickHighestScore = value; }

    [SerializeField]
    int quickTotalRuns;
    public int QuickTotalRuns { get => quickTotalRuns; set => quickTotalRuns = value; }


    [SerializeField]
    DateTime quickMatchHighScoreTime;
    public DateTime QuickHighScoreTime { get => quickMatchHighScoreTime; set => quickMatchHighScoreTime = value; }

    /// <summary>
    /// Only the PvP best-score time is stamped here. The quick-match time keeps DateTime's default
    /// until SetQuickHighScoreAndTime runs.
    /// </summary>
    public PlayerStats()
    {
        highScoreTime = DateTime.Now;

    }


    /// <summary>
    /// Counts PvP matches in totalMatchPlayed; IncreaseQuickMatch counts quick matches separately.
    /// </summary>
    public void PVPMatchIncrease()
    {
        totalMatchPlayed++;
    }

    public void MatchWonIncrease()
    {
        matchWon++;
    }

    public void MatchLossIncrease()
    {
        matchLoss++;
    }

    /// <summary>
    /// The comparison is strictly greater, so equalling the current best returns false and a tie
    /// does not reset its time.
    /// </summary>
    public bool IsPvpHighScore(int currentScore)
    {

        if(currentScore> pvpHighestScore)
        {
            return true;
        }

        return false;
        
    }

    public bool IsQuickHighScore(int currentScore)
    {

        if (currentScore > quickHighestScore)
        {
            return true;
        }

        return false;

    }

    public void SetQuickHighScoreAndTime(int highScore)
    {
        quickHighestScore = highScore;
        quickMatchHighScoreTime = DateTime.Now;
    }


    public void SetPvpHighScoreAndTime(int highScore)
    {
        pvpHighestScore = highScore;
        highScoreTime = DateTime.Now;
    }

    /// <summary>
    /// Uses only the day of the month and the minute of the stored time, not an elapsed span: a
    /// best set on the 14th at 10:05 gives "14 d5 m".
    /// </summary>
    public string GetHighScorelastTime()
    {
        return highScoreTime.Day + " d" + highScoreTime.Minute + " m";
    }


    /// <summary>
    /// Adds this match's runs to the running total with no upper bound.
    /// </summary>
    public void UpdateTotalpvpRun(int currentRun)
    {
        totalPvpRun += currentRun;
    }

    public void UpdateTotalQuickRun(int currentRun)
    {
        quickTotalRuns += currentRun;
    }


    public void IncreaseQuickMatch()
    {
        totalQuickMatchPlayed++;
    }


}
