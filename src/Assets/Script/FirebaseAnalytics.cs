/*
 * Wraps Firebase Analytics event logging behind a static instance. The first object to run Awake
 * is kept and returned by Controller. Each public method logs one fixed event name, and only
 * PlayerCreated attaches a parameter, the player name. Controller returns null before any instance
 * has woken, so callers cannot use it earlier in startup.
 */
using UnityEngine;

public class FirebaseAnalytics : MonoBehaviour
{
    /// <summary>
    /// Later instances leave this field unchanged, so the first one to wake handles every call.
    /// </summary>
    private static FirebaseAnalytics controller;

    void Awake()
    {
        if (controller == null)
        {
            controller = this;
        }
    }

    public static FirebaseAnalytics Controller()
    {
        return controller;
    }

    public void PlayerCreated(string playerName)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("player_created", "player_name", playerName);
    }

    public void TutorialSkip()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("tutorial_skip");
    }

    public void TutorialCompleted()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("tutorial_completed");
    }

    public void QuickPlayStart()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("quick_play_start");
    }

    public void TournamentEntrySuccessfully()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("tournament_entry");
    }

    public void TournamentMatchCount()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("tournament_match");
    }

    public void EnergyGainAd()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("energy_gain_ad");
    }

    public void ProUser()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("pro_user");
    }

    public void EliteUser()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("elite_user");
    }
}
