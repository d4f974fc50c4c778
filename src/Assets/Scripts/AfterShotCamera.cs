/*
 * Drives a child camera through three frame-by-frame behaviours that public calls switch on and
 * off: chasing a target, turning toward it, and widening the field of view to a goal value. Update
 * checks three separate flags, so following, looking and the FOV ramp can run together or alone.
 * Callers set the target through FollowTarget or StartLookingAtTarget, and the camera renders only
 * after Initiate enables it. While looking, the lens also narrows toward 32 degrees, which works
 * against an upward FOV ramp when both run.
 */
using UnityEngine;

public class AfterShotCamera : MonoBehaviour {

    private Camera afterShotCamera;

    private Transform targetTransform;

    private float targetFOV;

    private bool following;
    private bool lookingAtTarget;
    private bool tryReachDesiredFOV;

    private Vector3 lastTargetPosition;

    public float damp;

    private void Awake() {
        // All later calls use this reference, so the Camera must stay on child index 0.
        afterShotCamera = transform.GetChild(0).GetComponent<Camera>();
    }

    private void Update() {
        if (following) {
            Follow(targetTransform.position);
            // Following ends on its own once the rig is within 3 units of the target, while
            // looking continues until it is stopped explicitly.
            if (getDistanceFromCamera(targetTransform.position) < 3) {
                following = false;
            }
        }
        if (lookingAtTarget) {
            // While the ball is the target and its rigidbody is kinematic, the camera aims at the
            // last position recorded while the ball was moving instead of at the live transform.
            if(RunTimeData.instance.Ball.transform == targetTransform && RunTimeData.instance.Ball.RigidBody.isKinematic){
                TryLookingAtTarget(lastTargetPosition);
            }else {
                lastTargetPosition = targetTransform.position;
                TryLookingAtTarget(targetTransform.position);
            }
        }
        if (tryReachDesiredFOV) {
            if (afterShotCamera.fieldOfView < targetFOV) {
                // Widens at 60 degrees per second, so going from 40 to 60 takes about a third of a
                // second. The flag clears only once the goal is reached or passed, so the value
                // can overshoot by up to one frame's step.
                afterShotCamera.fieldOfView += 60 * Time.deltaTime;
            }
            if (afterShotCamera.fieldOfView >= targetFOV) {
                tryReachDesiredFOV = false;
            }
        }
    }

    public void Initiate(float fov) {
        // Resets the rig to its parent's origin with the given lens, so each handover starts from
        // the same local pose.
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        afterShotCamera.fieldOfView = fov;
        afterShotCamera.enabled = true;
    }

    public Camera GetCamera() {
        return afterShotCamera;
    }

    /// <summary>
    /// The FOV ramp flag is left as it is, so a pending TryReachToFOV keeps widening the disabled
    /// camera.
    /// </summary>
    public void Deactivate() {
        following = false;
        lookingAtTarget = false;
        afterShotCamera.enabled = false;
    }

    public void TryReachToFOV(float fov){
        targetFOV = fov;
        tryReachDesiredFOV = true;
    }

    public void FollowTarget(Transform targetTransform) {
        this.targetTransform = targetTransform;
        following = true;
    }

    public void StopFollowingTarget(){
        following = false;
    }

    public void StartLookingAtTarget(Transform targetTransform) {
        this.targetTransform = targetTransform;
        lookingAtTarget = true;
    }

    public void StopLookingAtTarget() {
        lookingAtTarget = false;
    }

    public void shakeCamera() {
        afterShotCamera.GetComponent<Animator>().SetTrigger("shake");
    }

    public void returnToDefaultFOV() {
        // Sets 60 at once, with no ramp, and leaves any running ramp flag untouched.
        afterShotCamera.fieldOfView = 60;
    }

    private void Follow(Vector3 target) {
        // A lerp factor of deltaTime*0.75 closes about 1.25% of the gap per frame at 60 fps, so
        // the chase eases in and never lands exactly.
        transform.position = Vector3.Lerp(transform.position, target + getFollwDistanceVector(target), Time.deltaTime * 0.75f);
        Quaternion targetRot = Quaternion.LookRotation(target - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * 2.5f);
    }

    private void TryLookingAtTarget(Vector3 targetPosition) {
        Quaternion targetRotation = Quaternion.LookRotation(targetPosition - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * damp);

        // Narrows by about 9.6 degrees per second down to a floor near 32. The last step can land
        // slightly below 32.
        if (afterShotCamera.fieldOfView > 32) {
            afterShotCamera.fieldOfView -= 9.599999f * Time.deltaTime;
        }
    }

    private Vector3 getFollwDistanceVector(Vector3 target) {
        Vector3 direction = transform.position - target;
        // Keeps the camera on its current side of the target, 4 units out plus 1 up. For example,
        // a camera at (10,0,0) and a target at the origin give (4,1,0). If the camera sits exactly
        // on the target, the normalized vector is zero and only (0,1,0) remains.
        direction = direction.normalized * 4f + new Vector3(0,1,0);
        return direction;
    }

    private float getDistanceFromCamera(Vector3 position) {
        return Vector3.Distance(transform.position, position);
    }

}
