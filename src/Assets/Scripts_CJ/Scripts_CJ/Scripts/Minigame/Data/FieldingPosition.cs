/*
 * Serialized asset of named fielding spots, one Vector2 per position name, grouped by name from
 * close-in positions to deep ones. It holds data only; nothing here reads, validates or converts
 * the values.
 */
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Adds a Minigame/FieldingPosition entry to Unity's Assets &gt; Create menu so instances are made
/// as asset files; order 2 sets its place in that submenu.
/// </summary>
[CreateAssetMenu (fileName = "FieldingPosition", menuName = "Minigame/FieldingPosition", order = 2)]

public class FieldingPosition : ScriptableObject {
	/// <summary>
	/// Nine slip slots, numbered 1 to 9 with no gaps.
	/// </summary>
	public Vector2 slip1;
	public Vector2 slip2;
	public Vector2 slip3;
	public Vector2 slip4;
	public Vector2 slip5;
	public Vector2 slip6;
	public Vector2 slip7;
	public Vector2 slip8;
	public Vector2 slip9;

	/// <summary>
	/// Silly and short positions on the off and on sides.
	/// </summary>
	public Vector2 sillypoint;
	public Vector2 sillyMidOff;
	public Vector2 shortOff1;
	public Vector2 shortOff2;
	public Vector2 shortOn1;
	public Vector2 shortOn2;
	public Vector2 sillyMidOn;

	public Vector2 shortLeg;
	public Vector2 legSlip;
	public Vector2 flySlip;
	public Vector2 gully;

	public Vector2 point;
	public Vector2 pointBackward;
	public Vector2 pointForward;
	public Vector2 cover;
	public Vector2 coverPoint;
	public Vector2 extraCover;
	public Vector2 midOff;
	public Vector2 midOffDeep;
	public Vector2 midOn;
	public Vector2 midOnDeep;
	public Vector2 midWicket;
	public Vector2 squareLeg;
	public Vector2 squareLegForward;
	public Vector2 squareLegBackward;
	public Vector2 legGully;
	public Vector2 shortLegBackward;
	public Vector2 longStop;

	/// <summary>
	/// Third man variants and the deep point and cover spots.
	/// </summary>
	public Vector2 thirdMan;
	public Vector2 thirdManShort;
	public Vector2 thirdManFine;
	public Vector2 thirdManDeep;
	public Vector2 thirdManSquare;
	public Vector2 pointDeepBackward;
	public Vector2 pointDeep;
	public Vector2 pointDeepCover;
	public Vector2 coverDeep;
	public Vector2 coverDeepExtraCover;

	/// <summary>
	/// Long off, long on and straight variants, then the deep mid wicket and square leg spots.
	/// </summary>
	public Vector2 longOff;
	public Vector2 longOffWide;
	public Vector2 longOffStraight;
	public Vector2 straightHit;
	public Vector2 longOn;
	public Vector2 longOnStraight;
	public Vector2 longOnWide;
	public Vector2 midWicketDeep;
	public Vector2 midWicketForward;
	public Vector2 squareLegDeep;
	public Vector2 squareLegDeepForward;
	public Vector2 squareLegDeepBackWard;

	/// <summary>
	/// Fine leg variants.
	/// </summary>
	public Vector2 fineLeg;
	public Vector2 fineLegShort;
	public Vector2 fineLegDeep;
	public Vector2 fineLegStraight;
	public Vector2 fineLegLong;
	public Vector2 fineLegSquare;
	
	
}
