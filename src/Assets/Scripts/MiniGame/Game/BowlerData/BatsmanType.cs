/// <summary>
/// Which hand a batsman bats with, right or left.
/// </summary>
public enum BatsmanType
{
    RIGHTHANDED,
    LEFTHANDED
}
