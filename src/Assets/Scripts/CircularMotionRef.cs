/*
 * Spins this transform about its Y axis, so a child anchor placed radius units out along local Z
 * traces a circle around the pivot. Callers read the anchor's position each frame to orbit
 * something around this point.
 */
using UnityEngine;

public class CircularMotionRef : MonoBehaviour {

    public Transform anchor;

    private bool rotating;

    private float angularSpeed;
    
	void Update () {
		if(rotating){
            transform.Rotate(new Vector3(0,1,0), Time.deltaTime * angularSpeed);
        }
	}

    public Vector3 getAnchorPosition(){
        return anchor.position;   
    }

    public void Initiate(float radius, float angularSpeed, float initialRotation = 0) {
        this.angularSpeed = angularSpeed;
        // Sets the starting angle and the circle's radius. Update then turns the pivot by
        // angularSpeed degrees per second.
        transform.rotation = Quaternion.Euler(new Vector3(0, initialRotation, 0));
        anchor.localPosition = new Vector3(0, 0, radius);
        rotating = true;
    }

    private System.Collections.IEnumerator SelfRotate() {
        while (rotating) {
            transform.Rotate(new Vector3(0,1,0), Time.deltaTime * angularSpeed);
            yield return Waitings.END_OF_FRAME;
        }
    }

    public void Reset() {
        // Stops spinning and restores the identity rotation, but leaves the anchor at the radius
        // last set.
        rotating = false;
        transform.rotation = Quaternion.identity;
    }

}
