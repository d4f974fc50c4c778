/// <summary>
/// Chest kinds, serializable so Unity inspectors and assets can store them.
/// </summary>
[System.Serializable]
public enum ChestType
{
    BRONZE,
    SILVER,
    GOLD,
    PLATINUM,
    MYSTERY,
    BLANK
}
