/*
 * Base for a chest-opening popup with a two-step flow. ActivateOpeningIdle stores the explosion
 * handler and the chest, shows the holder with only the open button, and passes the chest to
 * SetChest. Clicking open runs OpenButtonClicked and swaps to the collect button. Clicking collect
 * runs CollectButtonClicked, hides the holder and calls Finish on the stored handler.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ChestOpeningBase : MonoBehaviour
{
    public GameObject holder;
    public Button openButton;
    public Button collectButton;
    public ChestRewardItem coinGo;
    public ChestRewardItem pechanium;

    protected ChestBase chestBase;
    private IChestExploison exploison;

    void Start()
    {
        openButton.onClick.AddListener(() =>
        {
            OpenButtonClicked();
            openButton.gameObject.SetActive(false);
            collectButton.gameObject.SetActive(true);
        });

        collectButton.onClick.AddListener(() =>
        {
            CollectButtonClicked();
            holder.SetActive(false);
            exploison.Finish();
        });
    }

    public void ActivateOpeningIdle(IChestExploison exploison, ChestBase chestBase)
    {
        this.exploison = exploison;
        this.chestBase = chestBase;
        holder.SetActive(true);
        openButton.gameObject.SetActive(true);
        collectButton.gameObject.SetActive(false);
        SetChest(chestBase);
    }

    public abstract void OpenButtonClicked();
    public abstract void SetChest(ChestBase chestBase);
    public abstract void CollectButtonClicked();
}
