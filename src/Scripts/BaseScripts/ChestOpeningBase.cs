using UnityEngine;
using UnityEngine.UI;

public abstract class ChestOpeningBase : MonoBehaviour
{
    public abstract void OpenButtonClicked();
    public abstract void SetChest(ChestBase chestBase);
    public abstract void CollectButtonClicked();
}
