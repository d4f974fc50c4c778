// The scene table's match end (MatchEndScene): EndSceneController shows MatchEndPvP after a PvP or bot match, the
// quick match's EndPanelSinglePlayer otherwise. The clips' animation events reach MatchEndPvP through the
// AnimationEventCall on each animator's object, as the scene file's persistent listeners did.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Builds the match-end scene: the HUD, then an EndSceneController whose object holds both
        /// end panels, the PvP one filled in by PvPEnd and the single-player one by QuickMatchEnd.
        /// PvPEnd gives each MatchEndPvP field its own child object: win and lose panels, particle
        /// systems, character holders, animators and a button panel. AnimationEvent then joins
        /// three of those animators' clip events to MatchEndPvP's handlers.
        /// </summary>
        static void MatchEnd()
        {
            Hud();
            // Both panels are built up front under this one object, so either is ready whichever
            // kind of match ended.
            EndSceneController end = new GameObject("EndSceneController", typeof(EndSceneController)).GetComponent<EndSceneController>();
            end.matchEndPvP = PvPEnd(end.gameObject);
            end.endPanelSinglePlayer = QuickMatchEnd(end.gameObject);
        }

        static MatchEndPvP PvPEnd(GameObject parent)
        {
            MatchEndPvP pvp = Hidden<MatchEndPvP>("matchEndPvP", parent);
            GameObject go = pvp.gameObject;
            // Player and opponent each get a win and a lose panel, and every one of those four has
            // a matching back panel below.
            pvp.opponentWin = Panel("opponentWin", go);
            pvp.playerWin = Panel("playerWin", go);
            pvp.playerLose = Panel("playerLose", go);
            pvp.opponentLose = Panel("opponentLose", go);
            pvp.playerWinBack = Panel("playerWinBack", go);
            pvp.playerLoseBack = Panel("playerLoseBack", go);
            pvp.opponentWinBack = Panel("opponentWinBack", go);
            pvp.opponentLoseBack = Panel("opponentLoseBack", go);
            pvp.playerRawImage = Panel("playerRawImage", go);
            pvp.opponentRawImage = Panel("opponentRawImage", go);
            pvp.chotoStar = Hidden<ParticleSystem>("chotoStar", go);
            pvp.singleStar = Hidden<ParticleSystem>("singleStar", go);
            pvp.chotoCoin = Hidden<ParticleSystem>("chotoCoin", go);
            pvp.winnerChestChotoStar = Hidden<ParticleSystem>("winnerChestChotoStar", go);
            pvp.winnerChestSingleStar = Hidden<ParticleSystem>("winnerChestSingleStar", go);
            pvp.singleStarFullScreen = Hidden<ParticleSystem>("singleStarFullScreen", go);
            pvp.winnerCharactersHolder = Characters("winnerCharactersHolder", go);
            // Only the winners' holder is switched off here; the losers' holder stays as
            // Characters made it.
            pvp.winnerCharactersHolder.gameObject.SetActive(false);
            pvp.loserCharacterHolder = Characters("loserCharacterHolder", go);

            // The winner's image falls in on its entry, the coins fly on the coin image's showing, the chest comes on its entry.
            pvp.winnerImageAnim = Hidden<Animator>("winnerImageAnim", go);
            AnimationEvent(pvp.winnerImageAnim, "Entry", pvp.WinnerFallCall);
            pvp.winnerImage3D = Hidden<Animator>("winnerImage3D", go);
            pvp.coinImageAnim = Hidden<Animator>("coinImageAnim", go);
            // The coin event is keyed to Animator.DefaultState, unlike the two events keyed to
            // "Entry".
            AnimationEvent(pvp.coinImageAnim, Animator.DefaultState, pvp.CoinReachOnDestination);
            // The chest animator is made with Child rather than Hidden, unlike the other two
            // animators given events.
            pvp.winnerChestAnim = Child("winnerChestAnim", go, typeof(Animator)).GetComponent<Animator>();
            AnimationEvent(pvp.winnerChestAnim, "Entry", pvp.ChestCreateCall);
            pvp.winnerCoinTextEffect = Child("winnerCoinTextEffect", go, typeof(TextMeshProUGUI), typeof(Animator), typeof(TextEffect)).GetComponent<TextEffect>();
            pvp.totalCoinTextEffect = Child("totalCoinTextEffect", go, typeof(TextMeshProUGUI), typeof(Animator), typeof(TextEffect)).GetComponent<TextEffect>();

            pvp.buttonPanel = Child("buttonPanel", go, typeof(Animator)).GetComponent<Animator>();
            // The menu, quit and watch objects are made under the button panel's object, so they
            // sit beneath its animator.
            GameObject buttons = pvp.buttonPanel.gameObject;
            pvp.mainMenu = Child("mainMenu", buttons, typeof(Image), typeof(Button)).GetComponent<Button>();
            pvp.quitButton = Child("quitButton", buttons, typeof(Image), typeof(Button)).GetComponent<Button>();
            pvp.watchPanel = Child("watchPanel", buttons);
            pvp.watchVideo = Child("watchVideo", pvp.watchPanel, typeof(Image), typeof(Button)).GetComponent<Button>();
            // The claim button is made with Hidden, unlike the three buttons above it.
            pvp.claimButton = Hidden<Button>("claimButton", buttons);
            return pvp;
        }

        // A clip's event on an animator's object: its AnimationEventCall passes it on to the listener.
        static void AnimationEvent(Animator animator, string triggerOrState, UnityEngine.Events.UnityAction listener)
        {
            // Each call adds a new AnimationEventCall. An object given two events would carry two
            // of them, each with its own single listener.
            AnimationEventCall call = animator.gameObject.AddComponent<AnimationEventCall>();
            // The listener goes onto a fresh UnityEvent, replacing whatever event the component
            // held before.
            call.OnAnimationEventCall = new UnityEngine.Events.UnityEvent();
            call.OnAnimationEventCall.AddListener(listener);
            // The clip event names the function AnimationEvent rather than the listener, so it
            // reaches the listener only through the component added above.
            animator.AddEvent(triggerOrState, "AnimationEvent");
        }
    }
}
