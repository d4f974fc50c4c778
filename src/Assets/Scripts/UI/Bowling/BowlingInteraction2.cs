/*
 * Runs a single press-drag-release bowling input. A press on the "pitchGlow" collider places a
 * drop zone and records the screen point. A horizontal drag from that point sets swing and turns
 * an arrow. Release starts the quality meter and notifies PhaseOneController to start bowling, and
 * a later tap or FinalizeInteraction settles the meter. GetInteractionResult combines the meter's
 * speed percentile, the last drag swing and the drop point, offset by bowler deviation unless the
 * ball was perfect.
 */
using Minigame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Class<c> BowlingInteraction2 </c>is one of the interaction component that user can interact to bowl
public class BowlingInteraction2 : MonoBehaviour, IBowlingInteraction
{
    public RectTransform dropZone;
    public RectTransform pitchAngleArrow;
    public BowlingQualityMeter bowlingQualityMeter;
    public GameObject ballCollisionPlane;
    private BallData interactionResult;
    private PhaseOneController controller;
    private Minigame.Bowler bowler;
    private bool interactionActive;
    private CameraAnimationManager cameraController;
    private Vector2 dropZonePosition;
    private Animator dropZoneAnim;
    private float currentSwing;
    private const float multiplier = 10f;
    private UserBowlingDeviation userBowlingDeviation;
    private UserBowlingConfig userBowlingConfig;
    private UserBallRating ballRating;
    /// <summary>
    /// Screen position of the press that placed the drop zone; drag distance is measured from it.
    /// </summary>
    private Vector3 tapStartPoint;

    private void Start()
    {
        cameraController = RunTimeData.instance.cameraAnimManager;
        dropZoneAnim = dropZone.GetComponent<Animator>();
        userBowlingConfig = new UserBowlingConfig();
        userBowlingDeviation = new UserBowlingDeviation();
    }

    private void Update()
    {
        BowlingMinigameUpdate2();
    }

    private void BowlingMinigameUpdate2()
    {
        if (interactionActive)
        {
            if (Input.GetMouseButtonDown(0))
            {
                var ray = cameraController.GetPitchCamera().ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider.name != "pitchGlow")
                        return;
                    dropZone.gameObject.SetActive(true);
                    dropZone.transform.localScale = new Vector3(1f, 1f, 1f);
                    // The zone sits at the hit point with only its own height kept, and its
                    // anchoredPosition becomes the 2D drop point.
                    var lastPosition = hit.point;
                    lastPosition.y = dropZone.transform.position.y;
                    dropZone.transform.position = lastPosition;
                    dropZonePosition = dropZone.anchoredPosition;
                    tapStartPoint = Input.mousePosition;
                    pitchAngleArrow.gameObject.SetActive(true);
                    ballCollisionPlane.gameObject.SetActive(false);
                }
            }

            // Runs on every held frame, including the press frame, so swing follows the drag live.
            if (Input.GetMouseButton(0))
            {
                var delta = Input.mousePosition.x - tapStartPoint.x;

                // Drag is clamped to 100 pixels each way and scaled by 0.01. A left drag uses
                // maxSwing, so 50 pixels left with maxSwing 2 gives 1.0 and turns the arrow 10
                // degrees. A right drag uses minSwing, so 100 pixels right with minSwing -2 gives
                // -2.
                delta = Mathf.Min(100, delta);
                delta = Mathf.Max(-100, delta);
                if (delta < 0)
                {
                    currentSwing = ballRating.maxSwing * Mathf.Abs(delta) * 0.01f;
                }
                else
                {
                    currentSwing = ballRating.minSwing * delta * 0.01f;
                }

                pitchAngleArrow.transform.localRotation = Quaternion.Euler(0, 0, currentSwing * multiplier);
            }

            // Release ends input only once a press has shown the drop zone; it swaps the arrow for
            // the quality meter configured by the controller.
            if (dropZone.gameObject.activeInHierarchy && Input.GetMouseButtonUp(0))
            {
                interactionActive = false;
                dropZoneAnim.SetTrigger("interactionDone");
                bowlingQualityMeter.gameObject.SetActive(true);
                pitchAngleArrow.gameObject.SetActive(false);
                var meterConfig = controller.GetBowlingQualityMeterConfig();
                bowlingQualityMeter.Initialize(meterConfig);
                bowlingQualityMeter.StartMeter();
                NotifyInvokerToStartBowling();
            }
        }
        else
        {
            // After release, a tap while the meter is shown settles it, passing whether the bowler
            // is a pacer.
            if (bowlingQualityMeter.gameObject.activeInHierarchy && Input.GetMouseButtonDown(0))
            {
                bowlingQualityMeter.DecideInteractionOutcome(bowler.bowlerType == BowlerType.PACER);
            }
        }
    }

    /// <summary>Method<c> StartInteraction </c>method is called initially to start interaction
    public void StartInteraction(PhaseOneController controller, Minigame.Bowler bowler)
    {
        this.controller = controller;
        this.bowler = bowler;
        interactionActive = true;
        ballRating = userBowlingConfig.GetBallRating(bowler);
        interactionResult = new BallData();
    }

    /// <summary>Method<c> NotifyInvokerToStartBowling </c>is done to notify that ball release into action
    public void NotifyInvokerToStartBowling()
    {
        controller.NotifiedToStartBowling();
    }

    /// <summary>Method<c> FinalizeInteraction </c>calls bowling meter to stop once the final stage is evaluated
    public void FinalizeInteraction()
    {
        bowlingQualityMeter.DecideInteractionOutcome(bowler.bowlerType == BowlerType.PACER);
    }

    /// <summary>
    /// Reads the meter's data at call time; swing is the value left by the last drag frame.
    /// </summary>
    public BallData GetInteractionResult()
    {
        interactionResult.ballSpeed =
            userBowlingConfig.GetBallSpeed(bowler, bowlingQualityMeter.GetBallQualityData().speedPercentile);
        interactionResult.ballSwing = currentSwing;
        interactionResult.dropPoint = GetUserDropPoint();
        return interactionResult;
    }

    /// <summary>
    /// A perfect ball returns the placed point; otherwise the bowler's deviation is added.
    /// </summary>
    public Vector2 GetUserDropPoint()
    {
        var offset = new Vector2(0, 0);
        if (bowlingQualityMeter.GetBallQualityData().isPerfect)
        {
            return dropZonePosition;
        }

        offset = userBowlingDeviation.GetDeviation(bowler);
        return dropZonePosition + offset;
    }

    public bool isNoBall()
    {
        return bowlingQualityMeter.GetBallQualityData().isNoBall;
    }
}
