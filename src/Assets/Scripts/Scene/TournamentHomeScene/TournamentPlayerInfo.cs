/*
 * Fills one leaderboard row with rank, name and score, and turns on the colored highlight image
 * when the row's player ID equals the local player's ID.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TournamentPlayerInfo : MonoBehaviour
{

  public TextMeshProUGUI rankText;
  public TextMeshProUGUI playerName;
  public TextMeshProUGUI trophyNumber;
  public Image ownImage;
  public Color32 selectedColor;

  public void SetInfo(LeaderboardItem item)
  {
    rankText.text = item.rank.ToString();
    playerName.text = item.userName;
    trophyNumber.text = item.score.ToString();

    if (item.playerID == GamesparksManager.SparkManager().PlayerId())
    {
      Debug.LogError("Own Player , set the selected image");
      ownImage.color = selectedColor;
      ownImage.enabled = true;
    }
  }
}
