/// <summary>
/// Static class that declares no members and so supplies no values.
/// </summary>
public static class DataConstants
{
}
