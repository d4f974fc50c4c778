using UnityEngine;

public class BowlerFielding  {

    public int type;
    public int index;
}
