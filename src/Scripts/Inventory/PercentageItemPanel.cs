/*
 * Shows one icon per reward, hiding every icon first. The reward list must be no longer than
 * imageList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PercentageItemPanel : MonoBehaviour
{
    public List<Image> imageList;

    public void SetData(List<ChestCurrency> chestRewardDictionary)
    {
        ResetImage();
        for (int i = 0; i < chestRewardDictionary.Count; i++)
        {
            imageList[i].gameObject.SetActive(true);
            imageList[i].sprite = SpriteManager.Controller().GetChestRewardFromList(chestRewardDictionary[i].chestCurrencyType);
        }
    }

    public void ResetImage()
    {
        for (int i = 0; i < imageList.Count; i++)
        {
            imageList[i].gameObject.SetActive(false);
        }
    }
}
