/*
 * Pairs a bot's player data with the profile sprite shown for it.
 */
using UnityEngine;

[System.Serializable]
public class BotPlayer
{
    public GamePlayerData botPlayerData;
    public Sprite profilePicture;
}
