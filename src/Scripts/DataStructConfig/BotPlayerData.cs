/*
 * A ScriptableObject asset, made from the Create menu, that holds the editable list of bot
 * players.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BotPlayerData", menuName = "BotPlayerData", order = 2)]
public class BotPlayerData : ScriptableObject
{
    public List<BotPlayer> botPlayerList = new List<BotPlayer>();
}
