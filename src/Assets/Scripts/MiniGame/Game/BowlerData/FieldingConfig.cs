/*
 * Serializable fielding tuning: running and throw speeds, plus miss rates for ground catches, jump
 * catches and dives.
 */
namespace Minigame
{
    [System.Serializable]
    public struct FieldingConfig
    {
        public float runningSpeed;
        public float throwSpeed;
        public float groundCatchMissRate;
        public float jumpCatchMissRate;
        public float diveMissRate;
    }
}
