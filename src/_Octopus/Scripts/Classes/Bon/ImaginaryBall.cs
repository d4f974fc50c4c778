/*
 * Flies an invisible physics ball from the launch point with a given velocity until it crosses the
 * zone controller's final hit plane. It then pins the ball to that plane, freezes it, reports its
 * position to the controller and deactivates.
 */
using UnityEngine;

public class ImaginaryBall : MonoBehaviour {
    private Rigidbody physicsBody;
    private ZoneController controller;

    private float ballSwing;
    private bool swingApplied;

    private void Awake() {
        physicsBody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Only the first pitch contact after each DoBall adds the swing to the z velocity.
    /// </summary>
    void OnCollisionEnter( Collision col) {
        if (col.gameObject.name == "PitchCollider" && !swingApplied) {
            physicsBody.velocity += new Vector3(0, 0, ballSwing);
            swingApplied = true;
        }
       
    }

    public void DoBall(Vector3 force, Vector3 launchPosition, ZoneController controller, float ballSwing = 0) {
        this.ballSwing = ballSwing;
        transform.position = launchPosition;
        physicsBody.isKinematic = false;
        // A NaN in any component is replaced by a fixed fallback velocity.
        if (double.IsNaN(force.x) || double.IsNaN(force.y) || double.IsNaN(force.z)) {
            physicsBody.velocity = new Vector3(10, 3.4f, 0.2f);
        }
        else {
            physicsBody.velocity = force;
        }
   

        this.controller = controller;
        controller.ResetFinalBallPosition();
        swingApplied = false;
        StartCoroutine(CheckCollision());
    }

    System.Collections.IEnumerator CheckCollision() {
        while (transform.position.x < controller.ballFinalHitPlane.transform.position.x) {
            yield return Waitings.END_OF_FRAME;
         
        }
        // Snaps x onto the plane so the reported position lies exactly on it even after a frame
        // overshoots.
        transform.position = new Vector3(controller.ballFinalHitPlane.transform.position.x, transform.position.y, transform.position.z);
        physicsBody.isKinematic = true;
        controller.SetBallFinalPosition(transform.position);
        gameObject.SetActive(false);
    }
}
