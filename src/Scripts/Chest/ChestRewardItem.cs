/*
 * Displays a chest reward amount as plain integer text.
 */
using TMPro;
using UnityEngine;

public class ChestRewardItem : MonoBehaviour
{
    public TextMeshProUGUI amountText;

    public void SetAmount(int amount)
    {
        amountText.text = amount.ToString();
    }
}
