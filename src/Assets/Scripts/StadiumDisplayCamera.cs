/*
 * Turns this transform about its Y axis at angularSpeed degrees per second.
 */
using UnityEngine;

public class StadiumDisplayCamera : MonoBehaviour {

    public float angularSpeed;
	
	void Update () {
        MoveCirclingStadium();
	}

    private void MoveCirclingStadium(){
        transform.Rotate(0, Time.deltaTime * angularSpeed, 0);
    }

}
