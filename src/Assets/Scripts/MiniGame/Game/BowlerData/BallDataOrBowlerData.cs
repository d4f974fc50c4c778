/*
 * Declares plain data types for bowlers and for batsman and bowler boosters. Their stamina,
 * accuracy, power and contact are integers, which the balancing code reads on a 0–100 scale. It
 * also declares two MonoBehaviour phase components whose Start and Update are empty.
 */
using UnityEngine;

namespace Minigame
{
    public class BatsmanBooster
    {
        public string name;
        public int power;
        public int contact;
    }

    public class Bowler
    {
        public string name;
        public Minigame.BowlerType bowlerType;
        public int ballDone;
        public int runGiven;
        public int wicketTakens;
        public int stamina;
        public int accuracy;
    }

    public class BowlerBooster
    {
        public string name;
        public int stamina;
        public int accuracy;
    }

    public class BallDecisionPhase : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }

    public class ShotDecisionPhase : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
