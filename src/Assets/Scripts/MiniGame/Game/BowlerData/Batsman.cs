/*
 * Mutable batsman record: power and contact ratings, innings tallies, handedness and rbwSpeed;
 * PhaseTwoSinglePlayer reads power and contact.
 */
namespace Minigame
{
    public class Batsman
    {
        public string name;
        public int power;
        public int contact;
        public int runTaken;
        public int ballFaced;
        public int four;
        public int six;
        public BatsmanType batsmanType;
        public float rbwSpeed;
    }
}
