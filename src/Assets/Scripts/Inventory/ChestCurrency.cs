/// <summary>
/// Pairs a chest currency kind with an amount of it.
/// </summary>
[System.Serializable]
public struct ChestCurrency
{
    public ChestCurrencyType chestCurrencyType;
    public int amount;
}
