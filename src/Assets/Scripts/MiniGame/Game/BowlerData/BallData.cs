/*
 * Serializable description of one delivery: speed, swing, 2D drop point and bowler type; MatchData
 * carries one of these.
 */
using UnityEngine;

namespace Minigame
{
    [System.Serializable]
    public struct BallData
    {
        public float ballSpeed;
        public float ballSwing;
        public Vector2 dropPoint;
        public BowlerType bowlerType;
    }
}
