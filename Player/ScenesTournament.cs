// The scene table's tournament parts: the main menu's entry and reward panels, and the tournament home.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        // The main menu's tournament entry panel, its reward panel and the collect button that opens it.
        static void MainMenuTournament(MainMenuController menu)
        {
            // The entry controller's buttons sit inside its hidden holder, not on the controller
            // object itself.
            TournamentEntryController entry = Child("entryController", menu.gameObject, typeof(TournamentEntryController)).GetComponent<TournamentEntryController>();
            entry.holder = Panel("holder", entry.gameObject);
            entry.enterButton = Child("enterButton", entry.holder, typeof(Button)).GetComponent<Button>();
            entry.closeButton = Child("closeButton", entry.holder, typeof(Button)).GetComponent<Button>();
            menu.entryController = entry;
            // The collect button is a Button added to a hidden panel, so it is not visible until
            // that panel is shown.
            menu.tournamentCollectButton = Panel("tournamentCollectButton", menu.gameObject).AddComponent<Button>();
            // The main menu gets the same reward panel that Contrags builds for the tournament
            // home. This copy gets no reset listener.
            menu.contragsController = Contrags(menu.gameObject);
        }

        // The tournament home: its play button, the top three and the player's own three ranks, the reward panel.
        static void TournamentHome()
        {
            // The shared HUD is built before the tournament home controller.
            Hud();
            TournamentHomeController home = new GameObject("TournamentHomeController", typeof(TournamentHomeController)).GetComponent<TournamentHomeController>();
            home.playTournamentButton = Child("playTournamentButton", home.gameObject, typeof(Button)).GetComponent<Button>();
            home.roundText = Child("roundText", home.gameObject, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            home.topRankedInfoList = new List<TournamentPlayerInfo>();
            home.ownRankList = new List<TournamentPlayerInfo>();
            // One pass fills both lists together: topRanked0 to topRanked2 and ownRank0 to
            // ownRank2, each starting hidden. List index i matches the name suffix.
            for (int i = 0; i < 3; i++)
            {
                home.topRankedInfoList.Add(Hidden<TournamentPlayerInfo>("topRanked" + i, home.gameObject));
                home.ownRankList.Add(Hidden<TournamentPlayerInfo>("ownRank" + i, home.gameObject));
            }
            home.contragsController = Contrags(home.gameObject);
            // A fresh UnityEvent replaces whatever the panel held, so ResetData ends up as its
            // only listener. Invoking it resets the tournament home.
            home.contragsController.OnResetTournament = new UnityEngine.Events.UnityEvent();
            home.contragsController.OnResetTournament.AddListener(home.ResetData);
        }

        /// <summary>
        /// Builds a reward panel under the given parent. Its hidden holder carries the OK button,
        /// the tournament name and coin reward texts, and separate hidden qualified and
        /// not-qualified panels.
        /// </summary>
        static TourContragsPanel Contrags(GameObject parent)
        {
            TourContragsPanel contrags = Child("contragsController", parent, typeof(TourContragsPanel)).GetComponent<TourContragsPanel>();
            contrags.holder = Panel("holder", contrags.gameObject);
            contrags.okButton = Child("okButton", contrags.holder, typeof(Button)).GetComponent<Button>();
            contrags.tournamentName = Child("tournamentName", contrags.holder, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            contrags.coinReward = Child("coinReward", contrags.holder, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            contrags.qualifiedGo = Panel("qualifiedGo", contrags.holder);
            contrags.notQualifiedGo = Panel("notQualifiedGo", contrags.holder);
            return contrags;
        }
    }
}
