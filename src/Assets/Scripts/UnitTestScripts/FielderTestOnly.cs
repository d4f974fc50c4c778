/*
 * Repeatedly fires the ball from a fixed spot, using the altitude, angle and power set in the
 * inspector, and watches two fielders react in a slip setup. Each cycle resets the shared fielder
 * state and the ball, then places the ball and fielders. It restores ball physics a frame later
 * and applies the shot. It then activates one slip fielder and one waiting fielder. It checks once
 * a second until the ball is no longer chaseable, stops the ball, waits two seconds and starts a
 * new cycle, so cycles continue for as long as the component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Minigame;

public class FielderTestOnly : MonoBehaviour {

    public Ball ball;
    public Fielder[] fielders;

    public float altitude;
    public float angle;
    public float power;

    private void Start()
    {
        StartCoroutine(RandomForce());
    }

    // Update is called once per frame
    void Update () {
		
	}

    IEnumerator RandomForce()
    {
        // These are static members of Fielder shared by every fielder, so they are cleared so that
        // the previous cycle's values do not carry over.
        Fielder.fielderInAction = null;
        Fielder.catchMissed = false;
        Fielder.minChaseTime = 50000;

        ball.SetVelecity(Vector3.zero);
        // The ball is kinematic while it is repositioned so physics does not move it, and it is
        // released a frame later.
        ball.RigidBody.isKinematic = true;
        ball.ResetBall();

        SetPositionSlip();
       
        yield return new WaitForEndOfFrame();
        ball.RigidBody.isKinematic = false;

        yield return new WaitForEndOfFrame();
        ShotPhaseInput shotInput = new ShotPhaseInput();
        shotInput.altitude = altitude;
        shotInput.angle = angle;
        shotInput.power = power;

        ball.ApplyForce(shotInput);

        yield return new WaitForSeconds(0.1f);
        // The position decision runs 0.1 seconds after the force, once the ball is already moving.
        ball.DecidePositionsDifferentHeight(false);

        yield return new WaitForEndOfFrame();
        fielders[0].ActivateSlipFielding();
        fielders[1].ActivateSlipWait();


        while (ball.IsBallChaseAble())
        {
            yield return new WaitForSeconds(1.0f);
        }

        ball.SetVelecity(Vector3.zero);
        ball.EnableTrailRenderer();

        yield return new WaitForSeconds(2.0f);

        // A new coroutine is started for the next cycle, and the current one ends here.
        StartCoroutine(RandomForce());
    }

    private void SetPositionSlip(){
        Minigame.FieldingConfig fieldingConfig = new Minigame.FieldingConfig ();
        fieldingConfig.throwSpeed = 15.0f;
        fieldingConfig.runningSpeed = 8.8f;
        fieldingConfig.jumpCatchMissRate = 0.5f;
        fieldingConfig.groundCatchMissRate = 0.3f;

        ball.transform.position = new Vector3 (5f, 1f, 0f);
        fielders[0].InitiateAtPosition(new Vector3(10f, 0f, 1f), fieldingConfig);
        fielders[1].InitiateAtPosition(new Vector3(10f, 0f, 2f), fieldingConfig);
    }

    private void SetPositionsSameDistance(){
        Minigame.FieldingConfig fieldingConfig = new Minigame.FieldingConfig ();
        fieldingConfig.throwSpeed = 15.0f;
        fieldingConfig.runningSpeed = 8.8f;
        fieldingConfig.jumpCatchMissRate = 0.5f;
        fieldingConfig.groundCatchMissRate = 0.3f;

        ball.transform.position = new Vector3 (0f, 0.5f, 0f);
        fielders[0].InitiateAtPosition(new Vector3(10f, 0f, 12f), fieldingConfig);
        fielders[1].InitiateAtPosition(new Vector3(-10f, 0f, 12f), fieldingConfig);
    }
}
