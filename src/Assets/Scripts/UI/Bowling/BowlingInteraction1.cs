/*
 * Runs a three-tap bowling input on the pitch camera. The player presses and drags on the
 * "pitchGlow" collider to place a drop zone, taps to freeze an arrow sweeping between the bowler's
 * minimum and maximum swing, then taps again to settle a quality meter. The freezing tap notifies
 * PhaseOneController to start bowling. GetInteractionResult then combines the meter's speed
 * percentile, the frozen swing and the drop point. StartInteraction relies on the config object
 * that Start creates.
 */
using Minigame;
using UnityEngine;
using UnityEngine.UI;

///<summary>Class<c>BowlingInteraction1</c>this class handles pre bowling minigame
///</summary>
public class BowlingInteraction1 : MonoBehaviour, IBowlingInteraction
{
    private static readonly int animBounce = Animator.StringToHash("bounce");
    private static readonly int animReset = Animator.StringToHash("reset");
    public RectTransform dropZone;
    public RectTransform pitchAngleArrow;
    public BowlingQualityMeter bowlingQualityMeter;
    public GameObject ballCollisionPlane;
    private BallData interactionResult;
    private PhaseOneController controller;
    private Minigame.Bowler bowler;
    private bool interactionActive;
    private bool positionSet;
    private CameraAnimationManager cameraController;
    private Vector2 dropZonePosition;
    private Animator dropZoneAnim;
    public ParticleSystem ripple;
    private float currentSwing;
    /// <summary>
    /// Scales swing into arrow degrees about z; a swing of 1.5 turns the arrow 15 degrees.
    /// </summary>
    private const float multiplier = 10f;
    private UserBowlingDeviation userBowlingDeviation;
    private UserBowlingConfig userBowlingConfig;
    private UserBallRating ballRating;
    
    private bool increasing = true;

    private void Start()
    {
        cameraController = RunTimeData.instance.cameraAnimManager;
        dropZoneAnim = dropZone.GetComponent<Animator>();
        userBowlingConfig = new UserBowlingConfig();
        userBowlingDeviation = new UserBowlingDeviation();
    }

    /// <summary>
    /// Starts each ball in the placement phase with a fresh BallData and the swing range taken from
    /// the bowler's rating.
    /// </summary>
    public void StartInteraction(PhaseOneController controller, Minigame.Bowler bowler)
    {
        this.controller = controller;
        this.bowler = bowler;
        interactionActive = true;
        positionSet = false;
        increasing = true;
        ballRating = userBowlingConfig.GetBallRating(bowler);
        interactionResult = new BallData();
    }

    private void Update()
    {
        LegacyBowlingUpdate();
    }

    private void LegacyBowlingUpdate()
    {
        if (interactionActive)
        {
            if (!positionSet)
            {
                // The first press on the pitch shows the drop zone at full scale, replays its
                // rotate animation and ripple, and hides the arrow until placement ends.
                if (Input.GetMouseButtonDown(0))
                {
                    var ray = cameraController.GetPitchCamera().ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        // A hit on any other collider returns from the whole update, so the
                        // release check below is skipped for this frame too.
                        if (hit.collider.name != "pitchGlow")
                            return;
                        dropZone.gameObject.SetActive(true);
                        dropZone.transform.localScale = new Vector3(1f, 1f, 1f);
                        dropZoneAnim.SetTrigger("rotate");
                        ripple.Play();
                        // The hit point keeps the drop zone's own height and is shifted 2 units
                        // along x; the anchoredPosition read back afterwards is the 2D drop point
                        // used in the result.
                        var lastPosition = hit.point;
                        lastPosition.y = dropZone.transform.position.y;
                        lastPosition.x += 2f;
                        dropZone.transform.position = lastPosition;
                        dropZonePosition = dropZone.anchoredPosition;
                        pitchAngleArrow.gameObject.SetActive(false);
                    }
                }

                // Holding the button drags the zone by the same rule; this block also runs on the
                // press frame, after the one above.
                if (Input.GetMouseButton(0))
                {
                    var ray = cameraController.GetPitchCamera().ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        if (hit.collider.name != "pitchGlow")
                            return;
                        var lastPosition = hit.point;
                        lastPosition.y = dropZone.transform.position.y;
                        lastPosition.x += 2f;
                        dropZone.transform.position = lastPosition;
                        dropZonePosition = dropZone.anchoredPosition;
                    }
                }

                // Release locks the position only if a press has actually shown the zone; it then
                // shows the arrow and hides the ball collision plane.
                if (dropZone.gameObject.activeInHierarchy && Input.GetMouseButtonUp(0))
                {
                    positionSet = true;
                    dropZoneAnim.SetTrigger(animReset);
                    pitchAngleArrow.gameObject.SetActive(true);
                    ballCollisionPlane.gameObject.SetActive(false);
                }
            }
            else
            {
                AutoRotateAngleArrow();
                // This tap clears interactionActive, which stops the arrow and freezes
                // currentSwing, and starts the quality meter with the controller's config.
                if (Input.GetMouseButtonDown(0))
                {
                    interactionActive = false;
                    dropZoneAnim.SetTrigger("interactionDone");
                    bowlingQualityMeter.gameObject.SetActive(true);
                    var meterConfig = controller.GetBowlingQualityMeterConfig();
                    bowlingQualityMeter.Initialize(meterConfig);
                    bowlingQualityMeter.StartMeter();
                    NotifyInvokerToStartBowling();
                }
            }
        }
        else
        {
            // After the interaction, a tap while the meter is shown settles it, passing whether
            // the bowler is a pacer.
            if (bowlingQualityMeter.gameObject.activeInHierarchy && Input.GetMouseButtonDown(0))
            {
                bowlingQualityMeter.DecideInteractionOutcome(bowler.bowlerType == BowlerType.PACER);
            }
        }
    }

    /// <summary>
    /// Moves swing by a fixed 0.05 each frame, so sweep speed depends on frame rate. With minSwing
    /// -1 and maxSwing 1, a sweep starting at 0 reaches 1 after 20 frames, clamps there and
    /// reverses, then takes 40 more frames to reach -1.
    /// </summary>
    private void AutoRotateAngleArrow()
    {
        if (increasing)
        {
            currentSwing += 0.05f;
            if (currentSwing >= ballRating.maxSwing)
            {
                currentSwing = ballRating.maxSwing;
                increasing = false;
            }
        }
        else
        {
            currentSwing -= 0.05f;
            if (currentSwing <= ballRating.minSwing)
            {
                currentSwing = ballRating.minSwing;
                increasing = true;
            }
        }

        pitchAngleArrow.transform.localRotation = Quaternion.Euler(0, 0, currentSwing * multiplier);
    }

    public void NotifyInvokerToStartBowling()
    {
        controller.NotifiedToStartBowling();
    }

    /// <summary>
    /// Reads the meter's quality data at call time, so the result reflects what the meter has
    /// decided by then; swing is the arrow value frozen by the second tap.
    /// </summary>
    public BallData GetInteractionResult()
    {
        interactionResult.ballSpeed =
            userBowlingConfig.GetBallSpeed(bowler, bowlingQualityMeter.GetBallQualityData().speedPercentile);
        interactionResult.ballSwing = currentSwing;
        interactionResult.dropPoint = GetUserDropPoint();
        return interactionResult;
    }

    public void FinalizeInteraction()
    {
        bowlingQualityMeter.DecideInteractionOutcome(bowler.bowlerType == BowlerType.PACER);
    }

    /// <summary>
    /// A perfect ball lands exactly on the placed point; any other ball gets the bowler's deviation
    /// added. The ripple stops on both paths.
    /// </summary>
    public Vector2 GetUserDropPoint()
    {
        var offset = new Vector2(0, 0);
        if (bowlingQualityMeter.GetBallQualityData().isPerfect)
        {
            ripple.Stop();
            return dropZonePosition;
        }

        offset = userBowlingDeviation.GetDeviation(bowler);

        ripple.Stop();
        return dropZonePosition + offset;
    }


    public bool isNoBall()
    {
        return bowlingQualityMeter.GetBallQualityData().isNoBall;
    }
}
