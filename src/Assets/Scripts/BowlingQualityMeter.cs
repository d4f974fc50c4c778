/*
 * Runs a timing bar for a delivery: an animated indicator sweeps across fill zones, and where the
 * player stops it decides the speed, a perfect flag and a no-ball. Initialize sizes the zones from
 * a MeterConfig, and StartMeter arms the meter. Update then changes the sweep speed as the
 * indicator passes each zone's marker. DecideInteractionOutcome freezes the indicator and fills
 * the QualityMeterOutput that GetBallQualityData returns. Update reads its zone speeds from the
 * config that Initialize stores. Every outcome test compares world x positions against marker
 * children of fills.
 */
using UnityEngine;
using UnityEngine.UI;

public struct QualityMeterOutput
{
  public bool isNoBall;
  public bool isPerfect;
  /// <summary>
  /// Fraction of the track covered from the start position to the no-ball marker: 0 at the start, 1
  /// at the marker, above 1 past it.
  /// </summary>
  public float speedPercentile;
}

public class BowlingQualityMeter : MonoBehaviour {

    public RectTransform fills;    
    public Animator indicatorAnim;    
    public Text qualityText;    

    private Animator completeEffect;
    private bool interactionDone;

    public Image zoneNoBall;
    public Image zoneGood;
    public Image zoneBad;

    /// <summary>
    /// Shares of the fill width. The four add up to 1, so together the zones span the whole bar.
    /// </summary>
    const float NO_BALL_ZONE = 0.2f;
    const float FAST_BALL_ZONE = 0.2f;
    const float MEDIUM_BALL_ZONE = 0.3f;
    const float SLOW_BALL_ZONE = 0.3f;

    private Image indicatorImage;

    private LayoutElement layoutNoBall, layoutFastBall, layoutMediumBall, layoutSlowBall,
     perfectSlow, perfectMedium, perfectFast;
    private float startX;

    private RectTransform markerNoBall, markerPerfectFastBall, markerFastBall,
                markerPerfectMediumBall, markerMediumBall, markerPerfectSlowBall;

    MeterConfig config;

    private QualityMeterOutput meterOutput;

    void Awake() {
        completeEffect = GetComponent<Animator>();
        indicatorImage = indicatorAnim.GetComponent<Image>();

        // Child order is fixed. Even indices are layout elements sized in Initialize, and odd
        // indices are markers read only for their position. Each marker sits at the start of the
        // zone after it, and index 0 is the slow end.
        layoutSlowBall = fills.GetChild(0).GetComponent<LayoutElement>();
        perfectSlow = fills.GetChild(2).GetComponent<LayoutElement>();
        layoutMediumBall = fills.GetChild(4).GetComponent<LayoutElement>();
        perfectMedium = fills.GetChild(6).GetComponent<LayoutElement>();
        layoutFastBall = fills.GetChild(8).GetComponent<LayoutElement>();
        perfectFast = fills.GetChild(10).GetComponent<LayoutElement>();
        layoutNoBall = fills.GetChild(12).GetComponent<LayoutElement>();

        markerPerfectSlowBall = fills.GetChild(1).GetComponent<RectTransform>();
        markerMediumBall = fills.GetChild(3).GetComponent<RectTransform>();
        markerPerfectMediumBall = fills.GetChild(5).GetComponent<RectTransform>();
        markerFastBall = fills.GetChild(7).GetComponent<RectTransform>();
        markerPerfectFastBall = fills.GetChild(9).GetComponent<RectTransform>();
        markerNoBall = fills.GetChild(11).GetComponent<RectTransform>();

        // Captured once in Awake as the zero point for speedPercentile, so the indicator must be
        // at its start position when the object wakes.
        startX = indicatorImage.rectTransform.position.x;
        meterOutput = new QualityMeterOutput();
    }

    void Update() {
        if (!interactionDone) {
            // Past the no-ball marker the sweep runs at normal animation speed. Otherwise it takes
            // the configured speed of the zone the indicator is in.
            if(indicatorImage.rectTransform.position.x >= markerNoBall.position.x) {
                indicatorAnim.speed = 1;
            }else if(indicatorImage.rectTransform.position.x > markerFastBall.position.x) {
                indicatorAnim.speed = config.meterSpeeds.fastZoneSpeed;
            }else if(indicatorImage.rectTransform.position.x > markerMediumBall.position.x) {
                indicatorAnim.speed = config.meterSpeeds.mediumZoneSpeed;
            }else {
                indicatorAnim.speed = config.meterSpeeds.slowZoneSpeed;
            }
        }
    }

    public void Initialize(MeterConfig config) {
        this.config = config;

        float fullWidth = fills.rect.width;
        // Example: on a 500-wide bar with fastPercentile 0.25, the no-ball zone is 100 wide,
        // perfect fast 25 and plain fast 75. Each band splits its share between its green part and
        // the rest.
        layoutNoBall.preferredWidth = fullWidth * NO_BALL_ZONE;      

        perfectFast.preferredWidth = fullWidth * FAST_BALL_ZONE * config.greenZones.fastPercentile;
        layoutFastBall.preferredWidth = fullWidth * FAST_BALL_ZONE * (1 - config.greenZones.fastPercentile);

        perfectMedium.preferredWidth = fullWidth * MEDIUM_BALL_ZONE * config.greenZones.mediumPercentile;
        layoutMediumBall.preferredWidth = fullWidth * MEDIUM_BALL_ZONE * (1 - config.greenZones.mediumPercentile);

        perfectSlow.preferredWidth = fullWidth * SLOW_BALL_ZONE * config.greenZones.slowPercentile;
        layoutSlowBall.preferredWidth = fullWidth * SLOW_BALL_ZONE * (1 - config.greenZones.slowPercentile);
    }

    public void StartMeter() {
        interactionDone = false;
        // The indicator speed that StopMeter set to 0 is not restored here. Update sets it again
        // on the next frame, because interactionDone is now false.
        qualityText.text = string.Empty;
    }

    public void StopMeter() {
        indicatorAnim.speed = 0;
    }

    public void HideAnimate() {
        completeEffect.SetTrigger("hide");
    }

    public void DecideInteractionOutcome(bool pacer = true) {
        // Only the first call after StartMeter counts. Later calls are ignored until the meter is
        // started again.
        if (!interactionDone) {
            StopMeter();
            interactionDone = true;
            completeEffect.SetTrigger("interactionDone");
            float x = indicatorImage.rectTransform.position.x;

            // Example: with startX 100, the no-ball marker at 600 and the indicator at 350, the
            // result is (350-100)/(600-100) = 0.5.
            meterOutput.speedPercentile = (indicatorImage.rectTransform.position.x - startX) /
                                                (markerNoBall.position.x - startX);
            meterOutput.isNoBall = false;
            meterOutput.isPerfect = false;

            // Markers are tested from the fast end backward, so the furthest marker the indicator
            // has reached decides the label. An indicator exactly on the no-ball marker still
            // counts as a perfect fast ball; only beyond it is a no-ball. When pacer is true the
            // label uses ball wording, otherwise spin wording.
            if (x > markerNoBall.position.x) {
                if(pacer){
                    qualityText.text = "No Ball";
                }else {
                    qualityText.text = "No Ball";
                }
                meterOutput.isNoBall = true;
            } else if (x >= markerPerfectFastBall.position.x) {
                if(pacer){
                    qualityText.text = "Perfect Fast Ball";
                }else {
                    qualityText.text = "Perfect Fast spin";
                }
                meterOutput.isPerfect = true;                
            } else if (x >= markerFastBall.position.x) {
                if(pacer) {
                    qualityText.text = "Fast Ball";
                }else {
                    qualityText.text = "Fast Spin";
                }
            } else if (x >= markerPerfectMediumBall.position.x) {
                if(pacer){
                    qualityText.text = "Perfect Medium";
                }else {
                    qualityText.text = "Perfect Medium spin";
                }
                meterOutput.isPerfect = true;
            } else if (x >=  markerMediumBall.position.x) {
                if(pacer){
                    qualityText.text = "Medium Ball";
                }else {
                    qualityText.text = "Medium spin";
                }
            } else if (x >= markerPerfectSlowBall.position.x) {
                if(pacer){
                    qualityText.text = "Perfect Slow";
                }else {
                    qualityText.text = "Perfect Slow spin";
                }
                meterOutput.isPerfect = true;
            } else {
                // Below the perfect-slow marker, both bowler types get the same label and neither
                // flag is set.
                qualityText.text = "Slow Ball";
            }
        }
    }

    public QualityMeterOutput GetBallQualityData() {
        return meterOutput;
    }

    public bool IsInteractionDone() {
        return interactionDone;
    }

}
