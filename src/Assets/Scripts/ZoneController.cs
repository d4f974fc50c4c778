/*
 * Holds the timing-zone lines along world x and sorts a ball's x into a BallTimingState. Awake
 * copies bowler and ball positions and rotations from minigameTransform and derives the
 * round-the-wicket variants and a mirrored left-handed rotation. ApplyContactEffect asks
 * AdjustBattingTiming for the inner lines from a contact value. The class also maps 0–1 bounciness
 * onto the pitch collider's material and scales the hit plane that sets the batsman's move range.
 * Getters expose whichever bowling side GoOverTheWicket or GoRoundTheWicket last chose.
 */
using UnityEngine;

public class ZoneController : MonoBehaviour
{
	[SerializeField]
	public MinigameTransform minigameTransform;

	/// <summary>
	/// Read as ascending x from start to end. Awake sets only the start and end lines; the others
	/// stay 0 until ApplyContactEffect runs.
	/// </summary>
	private float timingStartLine;
	private float timingTooEarlyLine;
	private float timingEarlyLine;
	private float timingGoodLine;
	private float timingPerfectLine;
	private float timingLateLine;
	private float timingEndLine;

	private Vector3 paceBallPosition; //In World Space
	private Vector3 spinBallPosition;

	/// <summary>
	/// Over-the-wicket copies are kept alongside the round-the-wicket copies so the two Go methods
	/// can switch sides without going back to minigameTransform.
	/// </summary>
	private Vector3 paceBallPositionOTW;
	private Vector3 paceBallPositionRTW;
	private Vector3 spinBallPositionOTW;
	private Vector3 spinBallPositionRTW;
	public GameObject ballFinalHitPlane;
	public GameObject batsmanRefs;
	private Vector3 moveRangeScale;

	private Vector3 paceBowlerPosition;
	private Vector3 spinBowlerPosition;
	private Vector3 paceBowlePositionOTW;
	private Vector3 paceBowlerPositionRTW;
	private Vector3 spinBowlerPositionOTW;
	private Vector3 spinBowlerPositionRTW;

	private Vector3 ballFinalPosition;
	private Quaternion rightHandedRotation;
	private Quaternion leftHandedRotation;

	private Quaternion paceBowlerRotation;
	private Quaternion spinBowlerRotation;

	private BoxCollider pitchCollider;

	public bool inWideZone;

	private PhysicMaterial pitchMaterial;

	/// <summary>
	/// SetPitchBounciness maps its 0–1 input linearly into this range.
	/// </summary>
	private float maxBounciness=0.8f;
	private float minBounciness=0.5f;

	public float totalTimingPhysicalLength;
	public Transform start;
	public Transform end;

	private AdjustBattingTiming battingTimingAdjust;
	void UpdateTimingZoneRanges(float contactValue)
	{
		// The contact value is truncated to an int, so 72.9 is treated as 72. Start and end lines
		// are not changed here.
		BattingTimingLine battingTiming= battingTimingAdjust.AdjustTimingState((int)contactValue);

		timingLateLine = battingTiming.timingLateLine;
		timingPerfectLine = battingTiming.timingPerfectLine;
		timingGoodLine = battingTiming.timingGoodLine;
		timingEarlyLine = battingTiming.timingEarlyLine;
		timingTooEarlyLine =battingTiming.timingTooEarlyLine;
	}

	void Awake()
	{
		timingStartLine = minigameTransform.timingZoneStart;
		timingEndLine = minigameTransform.timingZoneEnd;

		// The zone width, used as the denominator in getTimingPercentiles; for example, a start of
		// 2 and an end of 12 give 10.
		totalTimingPhysicalLength = minigameTransform.timingZoneEnd - minigameTransform.timingZoneStart;
		battingTimingAdjust = new AdjustBattingTiming (minigameTransform.timingZoneEnd, minigameTransform.timingZoneStart, totalTimingPhysicalLength);

		paceBowlerRotation = minigameTransform.paceBowlerRotation;
		spinBowlerRotation = minigameTransform.spinBowlerRotation;

		paceBallPosition = minigameTransform.paceBallPosition;
		spinBallPosition = minigameTransform.spinBallPosition;

		paceBowlerPosition = minigameTransform.paceBowlerPosition;
		spinBowlerPosition = minigameTransform.spinBowlerPosition;

		moveRangeScale = ballFinalHitPlane.transform.localScale;

		rightHandedRotation = transform.rotation;
		// The left-handed pose is the right-handed one with its x Euler angle turned by 180
		// degrees.
		Vector3 leftHandRot =	rightHandedRotation.eulerAngles;
		leftHandRot.x += 180;
		leftHandedRotation = Quaternion.Euler(leftHandRot);

		paceBallPositionOTW = paceBallPosition;
		spinBallPositionOTW = spinBallPosition;

		paceBowlePositionOTW = paceBowlerPosition;
		spinBowlerPositionOTW = spinBowlerPosition;

		// Round the wicket shifts along -z by 2 units for pace and 3 for spin, for both the ball
		// and the bowler.
		paceBallPositionRTW = paceBallPositionOTW + new Vector3 (0,0,-2);
		spinBallPositionRTW = spinBallPositionOTW + new Vector3 (0, 0, -3);

		paceBowlerPositionRTW = paceBowlePositionOTW + new Vector3 (0, 0, -2);
		spinBowlerPositionRTW = spinBowlerPositionOTW + new Vector3 (0, 0, -3);

		pitchCollider = GetComponent<BoxCollider> ();
		pitchMaterial = pitchCollider.material;
	}

	/// <summary>
	/// Restores the positions captured in Awake.
	/// </summary>
	public void GoOverTheWicket()
	{
		paceBallPosition = paceBallPositionOTW;
		paceBowlerPosition = paceBowlePositionOTW;
		spinBallPosition = spinBallPositionOTW;
		spinBowlerPosition = spinBowlerPositionOTW;
	}

	public void GoRoundTheWicket()
	{
		paceBallPosition = paceBallPositionRTW;
		paceBowlerPosition = paceBowlerPositionRTW;
		spinBallPosition = spinBallPositionRTW;
		spinBowlerPosition = spinBowlerPositionRTW;
	}
	public void SetToLeftHandMode(Vector3 position)
	{
		batsmanRefs.transform.position = position;
		batsmanRefs.transform.rotation = leftHandedRotation;
	}

	public void SetToRightHandMode(Vector3 position)
	{
		batsmanRefs.transform.position = position;
		batsmanRefs.transform.rotation = rightHandedRotation;
	}

	public void ApplyContactEffect(float contactValue)
	{
		UpdateTimingZoneRanges(contactValue);
	}
	void ModifyEarlyTimingZone(float contactValue)
	{
		float startCurvature = 0.8f;
		float endCurvature = 1.2f;

		// Interpolates linearly over a 0–100 contact value; for example, 50 gives 0.8 + 0.4 × 0.5
		// = 1.0, so the early line sits 1.0 before the good line.
		float difference = startCurvature + ((endCurvature - startCurvature) * contactValue * 0.01f);
		timingEarlyLine = timingGoodLine - difference;
	}

	void ModifyGoodTimingZone(float contactValue)
	{
		float startCurvature = 0.7f;
		float endCurvature = 1f;

		float difference = startCurvature + ((endCurvature - startCurvature) * contactValue * 0.01f);
		timingGoodLine = timingPerfectLine - difference;
	}

	void ModifyPerfectTimingZone(float contactValue)
	{
		float startCurvature = 0.35f;
		float endCurvature = 0.63f;

		// For example, contact 100 gives 0.35 + 0.28 = 0.63, so the perfect line sits 0.63 before
		// the end line.
		float difference = startCurvature + ((endCurvature - startCurvature) * contactValue * 0.01f);

		timingPerfectLine = timingEndLine - difference;
	}

	public float[] getTimingRanges()
	{
		// Widths of the early→good, good→perfect and perfect→end bands, each taken as an absolute
		// difference.
		float[] zones = new float[3];

		zones [0] = getDifference (timingGoodLine, timingEarlyLine);
		zones [1] = getDifference (timingPerfectLine, timingGoodLine);
		zones [2] = getDifference (timingEndLine, timingPerfectLine);

		return zones;
	}

	public float[] getTimingPercentiles()
	{
		float[] percentileValues = new float[4];

		// Each band is a fraction of the full zone width. With a width of 10 and bands of 1, 2 and
		// 2, the first three entries are 0.1, 0.2 and 0.2, and the last is 1 − 0.5 − 0.3 = 0.2.
		percentileValues [0] = getDifference (timingLateLine, timingPerfectLine) / totalTimingPhysicalLength;
		percentileValues [1] = getDifference (timingPerfectLine, timingGoodLine) / totalTimingPhysicalLength;
		percentileValues [2] = getDifference (timingGoodLine, timingEarlyLine) / totalTimingPhysicalLength;
		percentileValues [3] = 1-(percentileValues [0] + percentileValues [1] + percentileValues [2])-0.2f-0.1f;
		return percentileValues;
	}

	float getDifference(float num1, float num2)
	{
		// Absolute difference, so the argument order does not change the result.
		if (num1 >= num2)
			return num1 - num2;
		else
			return num2 - num1;
	}

	internal BallTimingState getCurrentTimingState(Vector3 ballPos)
	{
		BallTimingState ballTimingState = BallTimingState.EARLY_MISS;
		// Each band includes its lower line and excludes its upper line. A ball before
		// timingTooEarlyLine falls through to EARLY_MISS.
		if (ballPos.x >= timingTooEarlyLine && ballPos.x < timingEarlyLine)
		{
			ballTimingState = BallTimingState.TOO_EARLY;
		}
		else if (ballPos.x >= timingEarlyLine && ballPos.x < timingGoodLine)
		{
			ballTimingState = BallTimingState.EARLY;
		}
		else if (ballPos.x >= timingGoodLine && ballPos.x < timingPerfectLine)
		{
			ballTimingState = BallTimingState.GOOD;
		}
		else if (ballPos.x >= timingPerfectLine && ballPos.x < timingLateLine)
		{
			ballTimingState = BallTimingState.PERFECT;
		}
		else if (ballPos.x >= timingLateLine && ballPos.x < timingEndLine)
		{
			// The band past the perfect zone, from late to end, scores GOOD again, so GOOD covers
			// both sides of PERFECT.
			ballTimingState = BallTimingState.GOOD;
		}
		else if (ballPos.x >= timingEndLine)
		{
			ballTimingState = BallTimingState.MISS;
		}
		else
		{
			ballTimingState = BallTimingState.EARLY_MISS;
		}

		return ballTimingState;
	}

	internal void SetBatsmanMoveRange(float batsmanMoveRange)
	{
		// Only the z scale changes; x and y keep the hit plane's scale from Awake.
		moveRangeScale.z = batsmanMoveRange;
		ballFinalHitPlane.transform.localScale = moveRangeScale;
	}

	#region GETTER
	public Vector3 SpinBallPosition
	{
		get
		{
			return spinBallPosition;
		}
	}

		public Vector3 PaceBallPosition
		{
			get
			{
				return paceBallPosition;
			}
		}

	public Vector3 PaceBowlerPosition
	{
		get
		{
			return paceBowlerPosition;
		}
	}

	public Vector3 SpinBowlerPosition
	{
		get
		{
			return spinBowlerPosition;
		}
	}

	public Vector3 FinalBallPosition
	{
		get
		{
			return ballFinalPosition;
		}
	}

	public Quaternion PaceBowlerRotation
	{
		get
		{
			return paceBowlerRotation;
		}
	}

	public Quaternion SpinBowlerRotation
	{
		get
		{
			return spinBowlerRotation;
		}
	}
	public float GetTimingEndLine()
	{
		return timingEndLine;
	}


	#endregion
	public void SetBallFinalPosition(Vector3 position)
	{
		ballFinalPosition = position;
	}

	public void ResetFinalBallPosition()
    {
		inWideZone = false;
        // Clears the wide flag and defaults the ball's final position to the hit plane's centre.
        ballFinalPosition = ballFinalHitPlane.transform.position;
    }

	public float getDistanceFromEarlyZone(float ballX)
	{
		// Signed offset from the midpoint of the end and early lines; for example, end 10 and
		// early 6 give 8, so ball x 7 returns −1.
		float middleEarlyLine = (timingEndLine + timingEarlyLine) /2 ;
		return ballX - middleEarlyLine;
	}

	public void DisableCollider()
	{
		pitchCollider.enabled = false;
	}
	public void EnableCollider()
	{
		pitchCollider.enabled = true;
	}

	public void SetPitchBounciness(float bounciness)
	{
		// For example, an input of 0.5 gives 0.5 + 0.3 × 0.5 = 0.65.
		pitchMaterial.bounciness = minBounciness + ((maxBounciness-minBounciness) * bounciness);
	}
	public float getDistanceFromLateMiss(float ballPos)
	{
		// Positive while the ball is still before the end line, negative once it has passed.
		return timingEndLine - ballPos;
	}

	public float getBallPosPercentile(Vector3 ballPos)
	{
		// Clamped to 0–1; for example, with start 0 and end 10, an x of 2.5 returns 0.25.
		if (ballPos.x < timingStartLine)
		{
			return 0;
		}
		else if (ballPos.x >= timingStartLine && ballPos.x < timingEndLine)
		{
			return (ballPos.x - timingStartLine) / (timingEndLine - timingStartLine);
		}
		else
		{
			return 1;
		}
	}

	public float GetPerfectLine()
	{
		return timingPerfectLine;
	}

	public float GetGoodLine()
    {
		return timingGoodLine;
	}

}
