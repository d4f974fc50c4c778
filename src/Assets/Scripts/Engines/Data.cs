/// <summary>
/// Empty serializable struct; it has no fields, so its instances carry no data.
/// </summary>
[System.Serializable]
public struct Data
{
}
