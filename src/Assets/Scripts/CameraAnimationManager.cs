/*
 * Coordinates several cameras: a pitch camera played by an Animator, the AfterShotCamera rig used
 * after a shot, an orbit helper, a transition camera and the stadium display camera.
 * ActivatePhaseOne shows the field rig and hides the stadium view. SwitchToDynamicCamera hands
 * over to the after-shot rig, and DeactivateMinigame returns to the stadium view. The orbit and
 * FOV-focus routines move the rig's transform directly, so both first stop its look-at behaviour,
 * which would otherwise rotate it in AfterShotCamera's Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAnimationManager : MonoBehaviour {

    private Transform fieldCameraHolder;
    private Camera pitchCamera;

    private AfterShotCamera afterShotCameraController;

    private CircularMotionRef circularMotionRef;

    private bool willRotateAroundPlayer;

    public Animator pitchCameraAnimator;

    public StadiumDisplayCamera stadiumCamera;
    private Transform transitionCamera;

    void Start() {
        // Child 0 is the field holder, with the pitch camera at its child 0 (whose own first child
        // carries AfterShotCamera) and the transition camera at child 1. Child 1 holds the orbit
        // helper.
        fieldCameraHolder = transform.GetChild(0).transform;
        pitchCamera = fieldCameraHolder.GetChild(0).GetComponent<Camera>();
        pitchCameraAnimator = fieldCameraHolder.GetChild(0).GetComponent<Animator>();
        afterShotCameraController = transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<AfterShotCamera>();
        circularMotionRef = transform.GetChild(1).GetChild(0).GetComponent<CircularMotionRef>();
        // Starts with the orbit helper not ticking and the after-shot camera disabled with its
        // behaviours off.
        circularMotionRef.enabled = false;
        afterShotCameraController.Deactivate();
        transitionCamera = transform.GetChild(0).GetChild(1);
    }

    public void PlayBall() {
        pitchCameraAnimator.SetTrigger("play");
    }

    public Camera GetPitchCamera(){
        return pitchCamera;
    }

    public void StopLookingAtTarget() {
        afterShotCameraController.StopLookingAtTarget();
    }

    public void FollowTarget(Transform target){
        afterShotCameraController.FollowTarget(target);
    }

    public void StopFollowingTarget() {
        afterShotCameraController.StopFollowingTarget();
    }

    public void ReturnToDefaultFOV(){
        afterShotCameraController.returnToDefaultFOV();
    }

    public void ShakeShotCamera() {
        afterShotCameraController.shakeCamera();
    }

    public void SwitchToDynamicCamera() {
        pitchCamera.enabled = false;
        // Initiate copies the pitch camera's FOV so the cut keeps the same lens. The rig then
        // turns toward the ball and widens to 60.
        afterShotCameraController.Initiate(pitchCamera.fieldOfView);
        afterShotCameraController.StartLookingAtTarget(RunTimeData.instance.Ball.transform);
        afterShotCameraController.TryReachToFOV(60);
    }

    private string[] shotState = new string[]{"shot", "shotOff", "shotLeg"};
    private List<string> availAbleStates = new List<string>();

    /// <summary>
    /// Picks at random among the shot states, leaving one out by angle. Between 87 and 93 degrees
    /// "shot" is left out, from 0 to 87 "shotOff", and from 93 to 180 "shotLeg". At exactly 87 or
    /// 93, at 0 or below, or at 180 and above, all three are possible.
    /// </summary>
    private string GetCameraAnimState(float angle){
        availAbleStates.Clear();

        if(angle > 87 && angle < 93){
            availAbleStates.Add(shotState[1]);
            availAbleStates.Add(shotState[2]);
        }else if(angle > 0 && angle < 87){            
            availAbleStates.Add(shotState[0]);
            availAbleStates.Add(shotState[2]);
        }else if(angle > 93 && angle < 180) {
            availAbleStates.Add(shotState[0]);
            availAbleStates.Add(shotState[1]);
        }else {
            availAbleStates.Add(shotState[0]);
            availAbleStates.Add(shotState[1]);
            availAbleStates.Add(shotState[2]);
        }
        return availAbleStates[Random.Range(0, availAbleStates.Count)];
    }

    public void StartTransitionCamera(float secondsLater){
        StartCoroutine(TransitionCamera(secondsLater));
    }

    private System.Collections.IEnumerator TransitionCamera(float secondsLater) {
        // Waits the given delay, then shows the transition camera for one Waitings.WAIT_ONE wait
        // before hiding it again.
        yield return new WaitForSeconds(secondsLater);
        transitionCamera.gameObject.SetActive(true);
        yield return Waitings.WAIT_ONE;
        transitionCamera.gameObject.SetActive(false);
    }

    public void ActivatePhaseOne(bool spinner){
        fieldCameraHolder.gameObject.SetActive(true);
        stadiumCamera.gameObject.SetActive(false);
        pitchCameraAnimator.SetBool("isSpinBall", spinner);
        pitchCameraAnimator.SetTrigger("initiate");
        pitchCamera.enabled = true;
        afterShotCameraController.Initiate(pitchCamera.fieldOfView);
        // Deactivate follows Initiate at once, so the rig is reset to its origin with the pitch
        // FOV but stays disabled until SwitchToDynamicCamera.
        afterShotCameraController.Deactivate();
    }

    /// <summary>
    /// Callers run this with StartCoroutine. The integer Random.Range excludes 3, so each of the
    /// three shot triggers is equally likely.
    /// </summary>
    public System.Collections.IEnumerator ActivatePhaseThree(float angle, float shotForce, Transform targetTransform) {
        pitchCameraAnimator.SetFloat("shotAngle", angle);
        pitchCameraAnimator.SetFloat("shotForce", shotForce);
        yield return Waitings.WAIT_POINT_ONE;
        int rand = Random.Range(0,3);
        if(rand == 0){
            pitchCameraAnimator.SetTrigger("GollyShot");
        }else if(rand == 1) {
            pitchCameraAnimator.SetTrigger("GollyShot2");
        }else if(rand == 2) {
            pitchCameraAnimator.SetTrigger("GollyShot3");
        }
    }

    public void DeactivateMinigame() {
        afterShotCameraController.Deactivate();
        fieldCameraHolder.gameObject.SetActive(false);
        BackToSimulation();
    }

    public Transform getDynamicCameraHolder(){
        return afterShotCameraController.transform;
    }

    public void RotateAroundPlayer(RotateAroundConfig rotationConfig) {
        afterShotCameraController.StopLookingAtTarget();
        circularMotionRef.enabled = true;
        circularMotionRef.transform.position = rotationConfig.playerTransform.position;
        circularMotionRef.Initiate(rotationConfig.radius, rotationConfig.angularSpeed, rotationConfig.initialAngle);
        StartCoroutine(RotateAroundPlayerRoutine(rotationConfig.playerTransform, rotationConfig.offset, 
            rotationConfig.positionOffset, rotationConfig.moveSpeed, rotationConfig.yVelocity));
    }

    private System.Collections.IEnumerator RotateAroundPlayerRoutine(Transform player, Vector3 offset, 
        Vector3 positionOffset, float moveSpeed, float yVelocity = 0) {
        // The loop runs until StopRotateAroundPlayer clears this flag. Each frame it recentres the
        // orbit on the moving player, raised by yVelocity per second (2 gives 3 units after 1.5
        // s). It then eases the rig toward the orbiting anchor by deltaTime*moveSpeed while aiming
        // at the player plus offset.
        willRotateAroundPlayer = true;
        float yOffset = 0;
        while (willRotateAroundPlayer) {
            yOffset += yVelocity * Time.deltaTime;
            Vector3 currentPosition = player.position + positionOffset;
            currentPosition.y += yOffset;
            circularMotionRef.transform.position = currentPosition;
            getDynamicCameraHolder().position = Vector3.Lerp(getDynamicCameraHolder().position,
                circularMotionRef.getAnchorPosition(), Time.deltaTime * moveSpeed);
            getDynamicCameraHolder().LookAt(player.position + offset);
            yield return Waitings.END_OF_FRAME;
        }
        yield return 0;
    }

    public void StopRotateAroundPlayer() {
        willRotateAroundPlayer = false;
        circularMotionRef.Reset();
        circularMotionRef.enabled = false;
    }

    public void ChangeFOVfocusingTarget(ChangeFOVConfig config) {
        // StopAllCoroutines ends any orbit, transition or earlier focus routine on this component,
        // so only this focus routine drives the rig.
        StopAllCoroutines();
        afterShotCameraController.StopLookingAtTarget();
        StartCoroutine(ChangeFOVRoutine(config));
    }

    private System.Collections.IEnumerator ChangeFOVRoutine(ChangeFOVConfig config) {        
        // Waits one frame before snapping the rig into place. Each later frame places it again at
        // the target plus posDirection, so it tracks a moving target while the FOV changes at
        // changeSpeed degrees per second.
        yield return 0;
        getDynamicCameraHolder().position = config.targetTransform.position + config.posDirection;
        getDynamicCameraHolder().LookAt(config.targetTransform.position + config.focusOffset);
        Camera camera = afterShotCameraController.GetCamera();
        if (camera.fieldOfView < config.desiredFOV) {
            while (camera.fieldOfView < config.desiredFOV) {
                yield return Waitings.END_OF_FRAME;
                getDynamicCameraHolder().position = config.targetTransform.position + config.posDirection;
                getDynamicCameraHolder().LookAt(config.targetTransform.position + config.focusOffset);
                camera.fieldOfView += Time.deltaTime * config.changeSpeed;
            }
        } else if (camera.fieldOfView > config.desiredFOV) {
            while (camera.fieldOfView > config.desiredFOV) {
                yield return Waitings.END_OF_FRAME;
                getDynamicCameraHolder().position = config.targetTransform.position + config.posDirection;
                getDynamicCameraHolder().LookAt(config.targetTransform.position + config.focusOffset);
                camera.fieldOfView -= (Time.deltaTime * config.changeSpeed);
            }
        }

        // The loop can step past the goal, so the value is snapped to it at the end. If the FOV
        // already equals desiredFOV, no loop runs and only the placement happens.
        camera.fieldOfView = config.desiredFOV;
    }

    private void BackToSimulation() {
        stadiumCamera.gameObject.SetActive(true);
        fieldCameraHolder.gameObject.SetActive(false);
    }

}
