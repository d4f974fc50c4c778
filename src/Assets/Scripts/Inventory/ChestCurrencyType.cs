/// <summary>
/// Kinds of currency a chest reward can be paid in.
/// </summary>
[System.Serializable]
public enum ChestCurrencyType
{
    COIN,
    ENERGY,
    FRAGMENT,
    PECHANIUM
}
