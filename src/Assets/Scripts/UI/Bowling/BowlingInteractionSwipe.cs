/*
 * Runs a two-stage swipe bowling input. A tap freezes an animated length decider, keeps its world
 * x as the chosen length and notifies PhaseOneController to start bowling. FinalizeInteraction
 * then shows the draggable gulti, slows time and enables the pitch collider. The first frame the
 * dragged gulti passes the chosen length fixes the drop zone. GetInteractionResult turns the swipe
 * into BallData: the drop zone position, swing from the bend of the path, and speed from how many
 * frames the drag took, or a random no-ball when no drop point was fixed.
 */
using System.Collections.Generic;
using Minigame;
using UnityEngine;

public class BowlingInteractionSwipe : MonoBehaviour, IBowlingInteraction
{
    public Animator lengthDeciderAnim;
    public GameObject lengthPanel;
    public Transform gulti;

    private CameraAnimationManager cameraController;
    public Transform dropzone;

    private BallData interactionResult;
    private PhaseOneController controller;
    private Minigame.Bowler bowler;
    private UserBowlingConfig userBowlingConfig;
    private UserBallRating ballRating;

    //button and inputs
    private bool interactionActive;
    private bool lengthSelected;
    private bool gultiTapped;
    private CapsuleCollider gultiCollider;
    private TrailRenderer gultiTrail;
    private Vector3 gultiStartPosition;

    //length input
    private float selectedLength;
    private int animStart = Animator.StringToHash("bounce");

    //Swipe and pitch mapping
    private bool hitPointSet;
    public GameObject markers;

    public GameObject pitchCollider;


    //ball movement trail
    private bool firstTime = true;
    public LayerMask actorMask;
    public LineRenderer ballLine;
    public LineRenderer ballSwingLine;
    private List<Vector3> linePositions = new List<Vector3>();

    //postBowl process
    private BallData ballData;
    /// <summary>
    /// Set only in GetInteractionResult, and reported by isNoBall.
    /// </summary>
    private bool currentBallNoBall = false;
    private bool lerpTimescale;
    private Vector3 gultiFinalPos;
    private Vector3 dropPos;

    /// <summary>
    /// Counts held frames whose raycast hit actorMask since the gulti was grabbed; GetBallSpeed
    /// maps the count to a speed input.
    /// </summary>
    private int updateCountAfterSwipeStart;

    private void Start()
    {
        cameraController = RunTimeData.instance.cameraAnimManager;
        userBowlingConfig = new UserBowlingConfig();
        lengthPanel.SetActive(false);
        gultiCollider = gulti.GetComponent<CapsuleCollider>();
        gultiTrail = gulti.GetComponent<TrailRenderer>();
        gultiStartPosition = gulti.position;
        gultiTrail.enabled = false;
        gulti.gameObject.SetActive(false);
        dropzone.gameObject.SetActive(false);
        ballLine.enabled = false;
        ballSwingLine.enabled = false;
    }

    private void Update()
    {
        // After FinalizeInteraction sets 0.8, time scale drops by 0.05 per frame to a floor of
        // 0.05, about 15 frames, whatever the input state below.
        if (lerpTimescale)
        {
            if (Time.timeScale > .05f)
            {
                Time.timeScale -= 0.05f;
            }
            else
            {
                Time.timeScale = 0.05f;
                lerpTimescale = false;
            }
        }


        if (interactionActive)
        {
            if (!lengthSelected)
            {
                // The length tap records the decider's world x as selectedLength and clears
                // interactionActive, so swipe input waits until FinalizeInteraction turns it back
                // on.
                if (Input.GetMouseButtonDown(0))
                {
                    lengthDeciderAnim.speed = 0;
                    lengthSelected = true;
                    selectedLength = lengthDeciderAnim.transform.position.x;
                    markers.SetActive(false);
                    interactionActive = false;
                    NotifyInvokerToStartBowling();
                }
            }

            if (lengthSelected)
            {
                if (firstTime)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        var ray = cameraController.GetPitchCamera().ScreenPointToRay(Input.mousePosition);
                        gultiTapped = false;
                        RaycastHit hit;
                        // Only a press whose ray hits actorMask starts a swipe; firstTime then
                        // blocks new grabs until a release without a drop point rearms it.
                        if (Physics.Raycast(ray, out hit, 100, actorMask))
                        {
                            gultiTapped = true;
                            // Disabling the gulti's own collider lets the drag raycasts below land
                            // on other actorMask colliders, and the trail gets a 1 second length
                            // for the drag.
                            gultiCollider.enabled = false;
                            gultiTrail.time = 1f;
                            hitPointSet = false;
                            updateCountAfterSwipeStart = 0;
                            ballLine.enabled = true;
                            DrawLineBeforeHitpointSet();
                            firstTime = false;
                        }
                    }
                }

                if (gultiTapped)
                {
                    if (Input.GetMouseButton(0))
                    {
                        var ray = cameraController.GetPitchCamera().ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 100, actorMask))
                        {
                            gulti.position = hit.point;
                            updateCountAfterSwipeStart++;
                        }

                        if (!hitPointSet)
                        {
                            var pos = gulti.position;
                            // The drop point is fixed on the first frame the gulti's x exceeds
                            // selectedLength and never moves after that. With selectedLength 3 and
                            // the gulti moving from x 2.8 to 3.1, the zone goes to x 3 at the
                            // gulti's z on that frame.
                            if (pos.x > selectedLength)
                            {
                                var dropPint = new Vector3(selectedLength, dropzone.position.y, gulti.position.z);
                                dropzone.position = dropPint;
                                dropzone.gameObject.SetActive(true);

                                hitPointSet = true;
                                ballSwingLine.enabled = true;
                                dropPos = dropzone.transform.position;
                            }
                        }

                        if (!hitPointSet)
                        {
                            DrawLineBeforeHitpointSet();
                        }
                        else
                        {
                            DrawLineAfterHitPointSet();
                        }
                    }

                    if (Input.GetMouseButtonUp(0))
                    {
                        // A release after the drop point is fixed ends the swipe and restores
                        // normal time. A release before it leaves input active and rearms
                        // firstTime, so the gulti can be grabbed again.
                        if (hitPointSet)
                        {
                            gultiFinalPos = gulti.transform.position;
                            gulti.gameObject.SetActive(false);
                            lengthDeciderAnim.gameObject.SetActive(false);
                            interactionActive = false;
                            Time.timeScale = 1f;
                            lerpTimescale = false;
                        }
                        else
                        {
                            updateCountAfterSwipeStart = 0;
                            firstTime = true;
                            ballLine.enabled = false;
                        }

                        // Either way the gulti returns to its start with its collider on and its
                        // trail cleared.
                        gultiTapped = false;
                        gultiCollider.enabled = true;
                        gulti.position = gultiStartPosition;
                        gultiTrail.time = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the path as two segments, start to drop point and drop point to the gulti's current
    /// position, which shows the swing bend.
    /// </summary>
    private void DrawLineAfterHitPointSet()
    {
        linePositions.Clear();
        linePositions.Add(gultiStartPosition);
        linePositions.Add(dropPos);
        ballLine.SetPositions(linePositions.ToArray());
        linePositions.Clear();
        linePositions.Add(dropPos);
        linePositions.Add(gulti.position);
        ballSwingLine.SetPositions(linePositions.ToArray());
    }

    private void DrawLineBeforeHitpointSet()
    {
        linePositions.Clear();
        linePositions.Add(gultiStartPosition);
        linePositions.Add(gulti.position);
        ballLine.SetPositions(linePositions.ToArray());
    }

    /// <summary>
    /// Resets every stage flag and the gulti for a new ball; the gulti stays hidden until
    /// FinalizeInteraction.
    /// </summary>
    public void StartInteraction(PhaseOneController controller, Minigame.Bowler bowler)
    {
        this.controller = controller;
        this.bowler = bowler;
        ballRating = userBowlingConfig.GetBallRating(bowler);
        interactionActive = true;
        lengthDeciderAnim.speed = 1f;
        lengthPanel.SetActive(true);
        lengthSelected = false;
        hitPointSet = false;
        gultiTapped = false;
        ballData = new BallData();
        markers.SetActive(true);
        lengthDeciderAnim.gameObject.SetActive(true);
        gulti.position = gultiStartPosition;
        gultiCollider.enabled = true;
        gulti.gameObject.SetActive(false);
        currentBallNoBall = false;
        lerpTimescale = false;
        updateCountAfterSwipeStart = 0;
        firstTime = true;
    }

    public void NotifyInvokerToStartBowling()
    {
        controller.NotifiedToStartBowling();
    }

    public void FinalizeInteraction()
    {
        gulti.gameObject.SetActive(true);
        interactionActive = true;
        Time.timeScale = .8f;
        lerpTimescale = true;
        pitchCollider.SetActive(true);
    }

    public bool isNoBall()
    {
        return currentBallNoBall;
    }

    /// <summary>
    /// If the player is still dragging, the gulti's current position is taken as the swipe end.
    /// </summary>
    public BallData GetInteractionResult()
    {
        if (interactionActive)
        {
            gultiFinalPos = gulti.position;
        }

        // Without a fixed drop point the ball is a no-ball with speed input 0.5 and no swing. Its
        // drop point comes from Unity's integer Random.Range, so x is -2 to 1 and y is 0 to 2.
        if (!hitPointSet)
        {
            currentBallNoBall = true;
            ballData.ballSpeed = userBowlingConfig.GetBallSpeed(bowler, .5f);
            ballData.dropPoint = new Vector2(Random.Range(-2, 2), Random.Range(0, 3));
            ballData.ballSwing = 0;
        }
        else
        {
            currentBallNoBall = false;
            ballData.dropPoint = dropzone.GetComponent<RectTransform>().anchoredPosition;
            ballData.ballSwing = GetBallSwing();
            ballData.ballSpeed = GetBallSpeed();
        }

        // Whichever branch runs, the visuals are hidden, time scale returns to 1 and the pitch
        // collider is turned off.
        dropzone.gameObject.SetActive(false);
        ballLine.enabled = false;
        ballSwingLine.enabled = false;
        interactionActive = false;
        gulti.gameObject.SetActive(false);
        lengthDeciderAnim.gameObject.SetActive(false);
        Time.timeScale = 1;
        lerpTimescale = false;
        pitchCollider.SetActive(false);
        return ballData;
    }

    /// <summary>
    /// Fewer counted drag frames give a larger input. Under 15 frames gives 1 and over 60 gives 0;
    /// between them the input falls linearly, so 30 frames gives (30 - 15) / 45 = 0.33.
    /// </summary>
    private float GetBallSpeed()
    {
        var minUpdateCount = 15;
        var maxUpdateCount = 60;

        var speedUpdateInput = 1f;

        if (updateCountAfterSwipeStart < minUpdateCount)
        {
            speedUpdateInput = 1f;
        }
        else if (updateCountAfterSwipeStart > maxUpdateCount)
        {
            speedUpdateInput = 0f;
        }
        else
        {
            var val = updateCountAfterSwipeStart - minUpdateCount;
            speedUpdateInput = (val * 1f) / (maxUpdateCount - minUpdateCount);
        }

        return userBowlingConfig.GetBallSpeed(bowler, speedUpdateInput);
    }

    /// <summary>
    /// Measures the bend between start-to-drop and drop-to-end, from 0 to 180 degrees, and negates
    /// it when their cross product points up along y. The angle is scaled by 0.06666667, one
    /// fifteenth, so 30 degrees gives 2. Positive results are capped at maxSwing and negative ones
    /// floored at minSwing.
    /// </summary>
    private float GetBallSwing()
    {
        var line1 = dropPos - gultiStartPosition;
        var line2 = gultiFinalPos - dropPos;
        var angle = Vector3.Angle(line1, line2);
        var cp = Vector3.Cross(line1, line2);
        if (cp.y > 0)
        {
            angle *= -1;
        }

        var swing = 0.06666667f * angle;

        if (angle < 0)
        {
            swing = Mathf.Max(ballRating.minSwing, swing);
        }
        else
        {
            swing = Mathf.Min(ballRating.maxSwing, swing);
        }

        return swing;
    }
}
