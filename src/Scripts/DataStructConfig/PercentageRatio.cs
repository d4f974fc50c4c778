/*
 * A serializable pair of whole-number bounds, low and high.
 */
namespace GoliTournament
{
    [System.Serializable]
    public struct PercentageRatio
    {
        public int lowRange;
        public int highRange;
    }
}
