/*
 * Popup that shows another player's league summary. SetInfo opens it, fills in the name, league
 * badge, trophies, runs and matches played, and starts loading the player's profile picture by
 * their FB id. After a fixed wait it shows that picture, or a default one if none has arrived. The
 * close button plays Exit, waits, then clears the picture and hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LastLeagueInfo : MonoBehaviour
{
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI rankText;
    public Image leagueImage;
    public Image playerProfile;
    public TextMeshProUGUI trophyNumber;
    public TextMeshProUGUI leagueRuns;
    public TextMeshProUGUI wickets;
    public TextMeshProUGUI pvpPlayed;
    public TextMeshProUGUI winRatio;
    public Button closeButton;
    public Image background;
    public GameObject holder;
    public Animator holderAnim;

    private ProfilePicture proPicObject;

    // Start is called before the first frame update
    void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            holderAnim.SetTrigger("Exit");
            StartCoroutine(WaitForAnim());
        });
    }

    private IEnumerator WaitForAnim()
    {
        yield return Waitings.WAIT_POINT_FIVE;
        background.enabled = false;
        // Clearing the sprite stops the previous player's picture from showing while the next one
        // loads.
        playerProfile.sprite = null;
        holder.SetActive(false);
    }

    public void SetInfo(GamePlayerData gamePlayerData)
    {
        holder.SetActive(true);
        background.enabled = true;
        playerName.text = gamePlayerData.playerName;
        leagueImage.sprite = SpriteManager.Controller().GetLeagueBadge(gamePlayerData.league.CurrentLeague);
        trophyNumber.text = gamePlayerData.trophy.TrophyAmount.ToString();
        leagueRuns.text = gamePlayerData.playerStats.TotalPvpRun.ToString();
        pvpPlayed.text = gamePlayerData.playerStats.TotalMatchPlayed.ToString();
        // A new ProfilePicture is created for each SetInfo and read by Wait.
        proPicObject = new ProfilePicture();
        proPicObject.GetOtherUserProfilePicture(gamePlayerData.FB);
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return Waitings.WAIT_TWO;
        // The picture is checked only once. If it is still null when the wait ends, the default is
        // shown and a later load is not picked up.
        if (proPicObject.GetProfilePicture() == null)
        {
            playerProfile.sprite = SpriteManager.Controller().GetFBDefaultPicture();
        }
        else
        {
            playerProfile.sprite = proPicObject.GetProfilePicture();
        }       
    }
}
