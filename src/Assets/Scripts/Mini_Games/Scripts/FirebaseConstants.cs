/// <summary>
/// Static class with no members; it exposes no constants to callers.
/// </summary>
public static class FirebaseConstants
{
}
