/*
 * Wraps two FacebookManager calls: one requests another user's picture by Facebook id, and the
 * other fetches the other player's sprite.
 */
using UnityEngine;

public class ProfilePicture
{
    public void GetOtherUserProfilePicture(string fbId)
    {
        FacebookManager.Controller().GetOtherUserProfilePicture(fbId);
    }

    public Sprite GetProfilePicture()
    {
        return FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
    }
}
