/*
 * Serializable result of a shot decision; PhaseTwoSinglePlayer fills powerMeter in the range 0 to
 * 1 and sets shotAngle in degrees.
 */
namespace Minigame
{
    [System.Serializable]
    public struct ShotData
    {
        public bool isLeave;
        public bool isSlog;
        public float shotAngle;
        public float shotPower;
        public float powerMeter;
        public BallTimingState timingState;
    }
}
