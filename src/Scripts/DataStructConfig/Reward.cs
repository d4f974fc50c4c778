/*
 * Serializable reward amounts: coins and velrolor points, as plain value fields.
 */
namespace GoliTournament
{
    [System.Serializable]
    public struct Reward
    {
        public int coinValue;
        public int velrolorPoint;
    }
}
