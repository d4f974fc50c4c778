/*
 * Fills one friend row with a player's name, trophy count and profile picture, and lets the user
 * challenge that player. SetInfo stores the player and starts the picture request, and a coroutine
 * assigns the sprite two seconds later. The challenge button logs an analytics event and then
 * challenges the stored player's id.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FBPlayerItem : MonoBehaviour
{
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI trophyNumber;
    public Image playerProfile;
    public Button challengeButton;

    private GamePlayerData playerData;
    private ProfilePicture proPicObject;

    void Start()
    {
        // The listener reads playerData only when clicked, so SetInfo must have run before the
        // button is pressed.
        challengeButton.onClick.AddListener(() =>
        {
            AnalyticsManager.Controller().FriendChallenge();
            GamesparksManager.SparkManager().ChallengeUser(new List<string> { playerData._id });
        });
    }

    public void SetInfo(GamePlayerData playerData)
    {
        this.playerData = playerData;
        playerName.text = playerData.playerName;
        trophyNumber.text = playerData.trophy.TrophyAmount.ToString();
        proPicObject = new ProfilePicture();
        proPicObject.GetOtherUserProfilePicture(playerData.FB);
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        // No completion check is made: whatever GetProfilePicture returns after the fixed wait
        // becomes the sprite.
        yield return Waitings.WAIT_TWO;
        playerProfile.sprite = proPicObject.GetProfilePicture();
    }
}
