/*
 * Plain data holder pairing a fielding style constant with an index.
 */
using UnityEngine;

public class BowlerFielding  {
    public const int Aggressive = 0, Defensive = 1;

    public int type;
    public int index;
}
