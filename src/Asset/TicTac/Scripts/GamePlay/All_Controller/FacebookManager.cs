/*
 * Wraps the Facebook SDK for login, profile pictures, friend invites and app events.
 * InitializeFacebook initializes the SDK and then logs in with read permissions. On a successful
 * login the access token goes to GamesparksManager and the player's 128×128 picture is fetched.
 * Otherwise it falls back to GamesparksManager's device authentication. Pictures arrive
 * asynchronously, and until they do the getters return SpriteManager's default picture. The first
 * instance to wake is reachable through Controller().
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
    private static FacebookManager controller;
    private Sprite gamePlayerProfilePicture;
    private Sprite otherPlayerProfilePicture;

    void Awake()
    {
        // Only the first instance to wake is stored. Later instances are not stored and are not
        // destroyed.
        if (controller == null)
        {
            controller = this;
        }
    }

    public static FacebookManager Controller()
    {
        return controller;
    }

    /// <summary>
    /// If the SDK is already initialized, the callback runs directly, so a repeat call goes
    /// straight to the login check.
    /// </summary>
    public void InitializeFacebook()
    {
        if (FB.IsInitialized)
        {
            InitCallback();
        }
        else
        {
            FB.Init(InitCallback);
        }
    }

    private void InitCallback()
    {
        FB.ActivateApp();

        if (FB.IsLoggedIn)
        {
            ConnectWithGameSparks();
        }
        else
        {
            // AuthCallback checks FB.IsLoggedIn, not the result. A cancelled or failed login
            // therefore also ends in device authentication.
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, AuthCallback);
        }
    }

    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            ConnectWithGameSparks();
        }
        else
        {
            GamesparksManager.SparkManager().DeviceAuthentication();
        }
    }

    private void ConnectWithGameSparks()
    {
        GamesparksManager.SparkManager().ConnectFBwithGS(AccessToken.CurrentAccessToken.TokenString);
        // The request is asynchronous. Until its callback runs, GetGamePlayerFBProfilePicture
        // returns the default picture.
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, (result) =>
        {
            gamePlayerProfilePicture = ToSprite(result);
        });
    }

    public bool IsUserLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public Sprite GetGamePlayerFBProfilePicture()
    {
        return gamePlayerProfilePicture != null ? gamePlayerProfilePicture : SpriteManager.Controller().GetFBDefaultPicture();
    }

    public Sprite GetOtherPlayerFBProfilePicture()
    {
        return otherPlayerProfilePicture != null ? otherPlayerProfilePicture : SpriteManager.Controller().GetFBDefaultPicture();
    }

    public void GetOtherUserProfilePicture(string fbId)
    {
        // Clearing first means that while the new request is pending the getter returns the
        // default rather than the previous player's picture.
        otherPlayerProfilePicture = null;
        FB.API("/" + fbId + "/picture?type=square&height=128&width=128", HttpMethod.GET, (result) =>
        {
            otherPlayerProfilePicture = ToSprite(result);
        });
    }

    private Sprite ToSprite(IGraphResult result)
    {
        // A cancelled request or one with no texture yields null, which makes the getters fall
        // back to the default picture.
        if (result.Cancelled || result.Texture == null)
        {
            return null;
        }
        // The sprite covers the whole texture, with its pivot at the centre.
        return Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
    }

    public void InviteFrineds(IEnumerable<string> friendIds)
    {
        // The result is only logged: "Invite cancelled" if the dialog was cancelled, otherwise
        // "Invite sent".
        FB.AppRequest("Come and play Goli Cricket with me!", friendIds, null, null, null, "", "Goli Cricket", (result) =>
        {
            Debug.Log(result.Cancelled ? "Invite cancelled" : "Invite sent");
        });
    }

    public void TutorialCompleted()
    {
        FB.LogAppEvent(AppEventName.CompletedTutorial);
    }

    public void CompleteRegistrationAfter3PvpMatch()
    {
        // The two registration events differ only in the registration_time parameter.
        FB.LogAppEvent(AppEventName.CompletedRegistration, null, new Dictionary<string, object> { { "registration_time", "after_3_pvp_match" } });
    }

    public void CompleteRegistrationAnytime()
    {
        FB.LogAppEvent(AppEventName.CompletedRegistration, null, new Dictionary<string, object> { { "registration_time", "anytime" } });
    }

    public void SubscribeEvent(string phoneNumber)
    {
        FB.LogAppEvent("Subscribe", null, new Dictionary<string, object> { { "phone_number", phoneNumber } });
    }

    public void TournamentEntry()
    {
        FB.LogAppEvent("TournamentEntry");
    }

    public void QuickPlayEvent()
    {
        FB.LogAppEvent("QuickPlay");
    }
}
