/*
 * Builds nine-slot fielding layouts as Vector2 arrays, each slot taken either from named positions
 * or from literal vectors. Construction copies every named position from a FieldingPosition into a
 * dictionary keyed by PositionEnum, then stores the parameterless setup methods in seven Action
 * arrays. Each public getter chooses one setup, at random with UnityEngine.Random.Range or by a
 * caller-supplied index. It runs that setup to overwrite the shared coordinate array and returns
 * that same array. A returned array therefore stays valid only until the next getter call, so
 * callers that keep a result must copy it first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// A plain C# class, not a MonoBehaviour, so it is created with new and needs a FieldingPosition
/// passed in; apart from Vector2 and Random it uses no Unity objects.
/// </summary>
public class FieldSetupCombination {
	/// <summary>
	/// Source of the named coordinates. Only InitPositionEnum reads it, once, during construction;
	/// no other method reads it.
	/// </summary>
	FieldingPosition fieldPosition;

	Dictionary<PositionEnum,Vector2> fielderPosition;	//Dictionary to store the key as the enum values and value as the fielder coordinates

	/// <summary>
	/// Returns the dictionary object itself, not a copy, so an entry replaced through this property
	/// is what every later dictionary-based setup reads.
	/// </summary>
	public Dictionary<PositionEnum,Vector2> FielderPosition {
		get{ return fielderPosition; }
	}

	/// <summary>
	/// Shared output buffer: every setup method overwrites slots 0 to 8, and every public getter
	/// returns this one instance. A result a caller received earlier changes when any getter runs
	/// again on the same object.
	/// </summary>
	Vector2[] coordinate;	//total number of coordinate for the field drawing always needs to be 9

	/// <summary>
	/// One pool of setup methods per getter. The lengths bound the picks: 8 aggressive pace, 7
	/// defensive pace, 10 aggressive spin, 7 defensive spin and 4 in each custom pool. The #region
	/// a setup method sits in has no effect; only the Init methods decide its pool.
	/// </summary>
	System.Action[] aggressivePace;
	System.Action[] aggressiveSpin;
	System.Action[] defensivePace;
	System.Action[] defensiveSpin;
	System.Action[] aggressiveCustom;
	System.Action[] defensiveCustom;
	System.Action[] normalCustom;

	/// <summary>
	/// Does all the initialisation; no getter checks that a step ran, so the object is usable only
	/// once this returns.
	/// </summary>
	public FieldSetupCombination (FieldingPosition fieldingPosition)
	{
		// Must be assigned before InitPositionEnum, which reads every named position from it.
		fieldPosition = fieldingPosition;

		// Allocated before any setup runs; the length 9 matches the nine slots every setup writes,
		// and a shorter array would throw IndexOutOfRangeException inside the setups.
		coordinate = new Vector2[9];
		// The dictionary must exist before any setup method runs, because those look each position
		// up in it. The Init calls below only store delegates and read nothing, so their order
		// among themselves does not matter.
		InitPositionEnum ();

		InitDefensivePace ();
		InitAggressivePace ();
		InitAggressiveSpin ();
		InitDefensiveSpin ();
		InitCustomFieldSetup ();
	}

	/// <summary>
	/// Picks one of the seven defensive pace setups at random and returns the refilled shared
	/// buffer. Example: a pick of 3 runs DefensivePaceOldBall, so slot 0 gets the Slip2 vector and
	/// slot 8 the PointDeepCover vector.
	/// </summary>
	public Vector2[] GetRandomDefensivePace()
	{

		// Unity's integer Random.Range excludes its upper bound, so x runs from 0 to Length - 1
		// and never indexes past the pool; with 7 entries each setup has one chance in seven.
		int x = UnityEngine.Random.Range (0, defensivePace.Length);
		// The chosen setup rewrites coordinate in place; the return below relies on this side
		// effect, since the delegate itself returns nothing.
		defensivePace [x] ();
		return coordinate;
	}

	/// <summary>
	/// Same pattern over the seven defensive spin setups. For instance x = 0 runs DefensiveSpin,
	/// whose slot 1 reads MidWicketShort, the value taken from fieldPosition.shortOn1.
	/// </summary>
	public Vector2[] GetRandomDefensiveSpin()
	{

		// Range(0, 7) here yields 0 to 6, matching the indexes filled in InitDefensiveSpin.
		int x = UnityEngine.Random.Range (0, defensiveSpin.Length);
		defensiveSpin [x] ();
		return coordinate;
	}

	/// <summary>
	/// Random pick among the eight aggressive pace setups. For example x = 7 runs StandardField,
	/// which is registered in this pool although it is declared among the spin setups.
	/// </summary>
	public Vector2[] GetRandomAggresivePace()
	{

		// Range(0, 8) yields 0 to 7, one chance in eight for each setup.
		int x = UnityEngine.Random.Range (0, aggressivePace.Length);
		aggressivePace [x] ();
		return coordinate;
	}

	/// <summary>
	/// Random pick among the ten aggressive spin setups, the largest pool, so each has one chance
	/// in ten. Example: x = 9 runs FullAttackBodyLineLegPowerPlay, and slot 0 becomes the
	/// MidWicketShort vector.
	/// </summary>
	public Vector2[] GetRandomAggresiveSpin()
	{

		int x = UnityEngine.Random.Range (0, aggressiveSpin.Length);
		aggressiveSpin [x] ();
		return coordinate;
	}

	/// <summary>
	/// The caller chooses the aggressive custom setup by index; custom setups are never picked at
	/// random. Nothing checks the index, so only 0 to 3 work, and any other value, negative
	/// included, throws IndexOutOfRangeException from the array access. Index 0 runs
	/// AggressiveCustom1.
	/// </summary>
	public Vector2[] GetAggressiveSetup(int index)
	{
		// Fills the shared buffer in place; the array returned next is that buffer, not a fresh
		// copy.
		aggressiveCustom [index] ();
		return coordinate;
	}

	/// <summary>
	/// Index-driven like GetAggressiveSetup but over the defensive custom pool; the valid indexes
	/// are 0 to 3, so 2 runs DefensiveCustom3.
	/// </summary>
	public Vector2[] GetDefesnisveSetup(int index)
	{
		defensiveCustom [index] ();
		return coordinate;

	}

	/// <summary>
	/// Index-driven over the normal custom pool, valid 0 to 3. For example 3 runs NormalCustom4,
	/// which fills slot 8 with the LongOnStraight vector.
	/// </summary>
	public Vector2[] GetNormalSetup(int index)
	{
		normalCustom [index] ();
		return coordinate;

	}

	/// <summary>
	/// Chooses one of three formations built from literal vectors rather than dictionary lookups,
	/// so its output does not depend on the FieldingPosition given to the constructor.
	/// </summary>
	public Vector2[] GetGollyFormation()
	{
		// Range(0, 3) yields 0, 1 or 2, and the final else takes 2, so each formation has one
		// chance in three. Adding a fourth formation needs both a larger bound and a new branch.
		int x = UnityEngine.Random.Range (0, 3);

		if(x==0)
			GollyFormationOne ();
		else if(x==1)
			GollyFormationTwo ();
		else
			GollyFormationThree ();

		// All three formations write every slot, so no value from an earlier setup survives in the
		// returned buffer.
		return coordinate;

	}


	/// <summary>
	/// Builds the lookup that every setup method reads, except the three formations. Dictionary.Add
	/// throws ArgumentException on a repeated key, so each PositionEnum value can appear only once
	/// here. A key a setup reads but this method omits would throw KeyNotFoundException when that
	/// setup runs.
	/// </summary>
	void InitPositionEnum()
	{
		fielderPosition = new Dictionary<PositionEnum, Vector2>();

		// Each value is read from fieldPosition at this point only; the dictionary is not rebuilt
		// later.
		fielderPosition.Add (PositionEnum.Slip1 ,fieldPosition.slip1);
		fielderPosition.Add (PositionEnum.Slip2,fieldPosition.slip2);
		fielderPosition.Add (PositionEnum.Slip3,fieldPosition.slip3);
		fielderPosition.Add (PositionEnum.Slip4,fieldPosition.slip4);
		fielderPosition.Add (PositionEnum.Slip5,fieldPosition.slip5);
		fielderPosition.Add (PositionEnum.Slip6,fieldPosition.slip6);
		fielderPosition.Add (PositionEnum.Slip7,fieldPosition.slip7);
		fielderPosition.Add (PositionEnum.Slip8,fieldPosition.slip8);
		fielderPosition.Add (PositionEnum.Slip9,fieldPosition.slip9);
		fielderPosition.Add (PositionEnum.Sillypoint,fieldPosition.sillypoint);
		fielderPosition.Add (PositionEnum.SillyMidOff,fieldPosition.sillyMidOff);
		// Four keys take their values from fields with different names: CoverShort from shortOff1,
		// MidOffShort from shortOff2, MidWicketShort from shortOn1 and MidOnShort from shortOn2.
		// Changing either side of one of these pairs means checking the other.
		fielderPosition.Add (PositionEnum.CoverShort,fieldPosition.shortOff1);
		fielderPosition.Add (PositionEnum.MidOffShort,fieldPosition.shortOff2);
		fielderPosition.Add (PositionEnum.MidWicketShort,fieldPosition.shortOn1);
		fielderPosition.Add (PositionEnum.MidOnShort,fieldPosition.shortOn2);
		fielderPosition.Add (PositionEnum.SillyMidOn,fieldPosition.sillyMidOn);
		fielderPosition.Add (PositionEnum.ShortLeg,fieldPosition.shortLeg);
		fielderPosition.Add (PositionEnum.LegSlip,fieldPosition.legSlip);
		fielderPosition.Add (PositionEnum.FlySlip,fieldPosition.flySlip);
		fielderPosition.Add (PositionEnum.Gully,fieldPosition.gully);
		fielderPosition.Add (PositionEnum.Point,fieldPosition.point);
		fielderPosition.Add (PositionEnum.PointBackward,fieldPosition.pointBackward);
		fielderPosition.Add (PositionEnum.PointForward,fieldPosition.pointForward);
		fielderPosition.Add (PositionEnum.Cover,fieldPosition.cover);
		fielderPosition.Add (PositionEnum.CoverPoint,fieldPosition.coverPoint);
		fielderPosition.Add (PositionEnum.ExtraCover,fieldPosition.extraCover);
		fielderPosition.Add (PositionEnum.MidOff,fieldPosition.midOff);
		fielderPosition.Add (PositionEnum.MidOffDeep,fieldPosition.midOffDeep);
		fielderPosition.Add (PositionEnum.MidOn,fieldPosition.midOn);
		fielderPosition.Add (PositionEnum.MidOnDeep,fieldPosition.midOnDeep);
		fielderPosition.Add (PositionEnum.MidWicket,fieldPosition.midWicket);
		fielderPosition.Add (PositionEnum.SquareLeg,fieldPosition.squareLeg);
		fielderPosition.Add (PositionEnum.SquareLegForward,fieldPosition.squareLegForward);
		fielderPosition.Add (PositionEnum.SquareLegBackward,fieldPosition.squareLegBackward);
		fielderPosition.Add (PositionEnum.LegGully,fieldPosition.legGully);
		fielderPosition.Add (PositionEnum.ShortLegBackward,fieldPosition.shortLegBackward);
		fielderPosition.Add (PositionEnum.LongStop,fieldPosition.longStop);
		fielderPosition.Add (PositionEnum.ThirdMan,fieldPosition.thirdMan);
		fielderPosition.Add (PositionEnum.ThirdManShort,fieldPosition.thirdManShort);
		fielderPosition.Add (PositionEnum.ThirdManFine,fieldPosition.thirdManFine);
		fielderPosition.Add (PositionEnum.ThirdManDeep,fieldPosition.thirdManDeep);
		fielderPosition.Add (PositionEnum.ThirdManSquare,fieldPosition.thirdManSquare);
		fielderPosition.Add (PositionEnum.PointDeepBackward,fieldPosition.pointDeepBackward);
		fielderPosition.Add (PositionEnum.PointDeep,fieldPosition.pointDeep);
		fielderPosition.Add (PositionEnum.PointDeepCover,fieldPosition.pointDeepCover);
		fielderPosition.Add (PositionEnum.CoverDeep,fieldPosition.coverDeep);
		fielderPosition.Add (PositionEnum.CoverDeepExtraCover,fieldPosition.coverDeepExtraCover);
		fielderPosition.Add (PositionEnum.LongOff,fieldPosition.longOff);
		fielderPosition.Add (PositionEnum.LongOffWide,fieldPosition.longOffWide);
		fielderPosition.Add (PositionEnum.LongOffStraight,fieldPosition.longOffStraight);
		fielderPosition.Add (PositionEnum.StraightHit,fieldPosition.straightHit);
		fielderPosition.Add (PositionEnum.LongOn,fieldPosition.longOn);
		fielderPosition.Add (PositionEnum.LongOnStraight,fieldPosition.longOnStraight);
		fielderPosition.Add (PositionEnum.LongOnWide,fieldPosition.longOnWide);
		fielderPosition.Add (PositionEnum.MidWicketDeep,fieldPosition.midWicketDeep);
		fielderPosition.Add (PositionEnum.MidWicketForward,fieldPosition.midWicketForward);
		fielderPosition.Add (PositionEnum.SquareLegDeep,fieldPosition.squareLegDeep);
		fielderPosition.Add (PositionEnum.SquareLegDeepForward,fieldPosition.squareLegDeepForward);
		fielderPosition.Add (PositionEnum.SquareLegDeepBackWard,fieldPosition.squareLegDeepBackWard);
		fielderPosition.Add (PositionEnum.FineLeg,fieldPosition.fineLeg);
		fielderPosition.Add (PositionEnum.FineLegShort,fieldPosition.fineLegShort);
		fielderPosition.Add (PositionEnum.FineLegDeep,fieldPosition.fineLegDeep);
		fielderPosition.Add (PositionEnum.FineLegStraight,fieldPosition.fineLegStraight);
		fielderPosition.Add (PositionEnum.FineLegLong,fieldPosition.fineLegLong);
		fielderPosition.Add (PositionEnum.FineLegSquare,fieldPosition.fineLegSquare);

	}


	#region Golly formation
	/// <summary>
	/// Reached only through GetGollyFormation, when the random pick is 0; all nine slots get
	/// literal values and no key is looked up.
	/// </summary>
	void GollyFormationOne()
	{
		coordinate [0] = new Vector2 (0.56f, 1.63f);
		coordinate [1] = new Vector2 (0.6f, -2.69f);
		coordinate [2] = new Vector2 (-5.492f, 2.644f);
		coordinate [3] = new Vector2 (2f, -4f);
		coordinate [4] = new Vector2 (3f, -2.45f);
		// Slots 2 to 8 are written with identical literals in all three formations, so changing
		// one of them means editing each of the three methods.
		coordinate [5] = new Vector2 (550f, 505f);
		coordinate [6] = new Vector2 (550f, 550f);
		coordinate [7] = new Vector2 (550f, 550f);
		coordinate [8] = new Vector2 (550f, 550f);

	}

	/// <summary>
	/// Reached when the pick is 1. It writes the same vectors as GollyFormationOne with slots 0 and
	/// 1 exchanged; writing slot 1 before slot 0 has no effect because the two lines touch
	/// different slots.
	/// </summary>
	void GollyFormationTwo()
	{
		coordinate [1] = new Vector2 (0.56f, 1.63f);
		coordinate [0] = new Vector2 (0.6f, -2.69f);
		coordinate [2] = new Vector2 (-5.492f, 2.644f);
		coordinate [3] = new Vector2 (2f, -4f);
		coordinate [4] = new Vector2 (3f, -2.45f);
		coordinate [5] = new Vector2 (550f, 505f);
		coordinate [6] = new Vector2 (550f, 550f);
		coordinate [7] = new Vector2 (550f, 550f);
		coordinate [8] = new Vector2 (550f, 550f);

	}

	/// <summary>
	/// Reached when the pick is 2. Only slots 0 and 1 differ from the other two formations; slots 2
	/// to 8 match them.
	/// </summary>
	void GollyFormationThree()
	{
		coordinate [0] =new Vector2 (0f, 1.6f);
		coordinate [1] =new Vector2 (0f, -2.6f);
		coordinate [2] =new Vector2 (-5.492f, 2.644f);
		coordinate [3] =new Vector2 (2f, -4f);
		coordinate [4] =new Vector2 (3f, -2.45f);
		coordinate [5] = new Vector2 (550f, 505f);
		coordinate [6] = new Vector2 (550f, 550f);
		coordinate [7] = new Vector2 (550f, 550f);
		coordinate [8] = new Vector2 (550f, 550f);

	}
	#endregion

	#region aggressive pace setup

	/// <summary>
	/// aggressivePace[0]. Like every dictionary-based setup, it writes each of slots 0 to 8 exactly
	/// once, so nothing from the previous setup is left behind. Slot 4 reads MidOnShort, which
	/// comes from fieldPosition.shortOn2.
	/// </summary>
	void AttackPacePowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip2];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.FineLegDeep];
		coordinate [4] = fielderPosition[PositionEnum.MidOnShort];
		coordinate [5] = fielderPosition[PositionEnum.Cover];
		coordinate [6] = fielderPosition[PositionEnum.LongOffWide];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.SquareLeg];

	}

	/// <summary>
	/// defensivePace[0], one of seven equally likely picks in GetRandomDefensivePace.
	/// </summary>
	void DefensivePaceField()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.Slip3];
		coordinate [2] = fielderPosition[PositionEnum.MidWicketForward];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.PointForward];
		coordinate [5] = fielderPosition[PositionEnum.MidOn];
		coordinate [6] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [7] = fielderPosition[PositionEnum.FineLeg];
		coordinate [8] = fielderPosition[PositionEnum.LongOff];
	}

	/// <summary>
	/// defensivePace[1]; every key it reads is filled in InitPositionEnum from the field of the
	/// matching name.
	/// </summary>
	void FullDefensivePace()
	{
		coordinate [0] = fielderPosition[PositionEnum.Point];
		coordinate [1] = fielderPosition[PositionEnum.Cover];
		coordinate [2] = fielderPosition[PositionEnum.MidWicket];
		coordinate [3] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [4] = fielderPosition[PositionEnum.MidOnDeep];
		coordinate [5] = fielderPosition[PositionEnum.ThirdManDeep];
		coordinate [6] = fielderPosition[PositionEnum.CoverDeepExtraCover];
		coordinate [7] = fielderPosition[PositionEnum.SquareLegDeep];
		coordinate [8] = fielderPosition[PositionEnum.FineLegDeep];
	}

	/// <summary>
	/// aggressivePace[1]; slots 0, 1 and 3 hold the same keys as DefensivePaceNewBall.
	/// </summary>
	void AttackPaceNewBallPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.Slip3];
		coordinate [2] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [3] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [4] = fielderPosition[PositionEnum.LegGully];
		coordinate [5] = fielderPosition[PositionEnum.MidWicket];
		coordinate [6] = fielderPosition[PositionEnum.Point];
		coordinate [7] = fielderPosition[PositionEnum.Cover];
		coordinate [8] = fielderPosition[PositionEnum.MidOn];
	}

	/// <summary>
	/// defensivePace[2]. It shares keys with AttackPaceNewBallPowerPlay in slots 0, 1 and 3, and
	/// uses Cover and MidOn one slot earlier than that setup does.
	/// </summary>
	void DefensivePaceNewBall()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.Slip3];
		coordinate [2] = fielderPosition[PositionEnum.FineLeg];
		coordinate [3] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [4] = fielderPosition[PositionEnum.MidWicket];
		coordinate [5] = fielderPosition[PositionEnum.Gully];
		coordinate [6] = fielderPosition[PositionEnum.Cover];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.LongOff];
	}

	/// <summary>
	/// aggressivePace[2], drawn when GetRandomAggresivePace picks 2.
	/// </summary>
	void AttackPaceOldBallPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip3];
		coordinate [2] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [3] = fielderPosition[PositionEnum.PointBackward];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.FineLeg];
		coordinate [8] = fielderPosition[PositionEnum.ThirdManDeep];
	}

	/// <summary>
	/// defensivePace[3], the setup the example in GetRandomDefensivePace traces.
	/// </summary>
	void DefensivePaceOldBall()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.SquareLegDeepForward];
		coordinate [2] = fielderPosition[PositionEnum.PointBackward];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.LongOff];
		coordinate [5] = fielderPosition[PositionEnum.LongOn];
		coordinate [6] = fielderPosition[PositionEnum.FineLeg];
		coordinate [7] = fielderPosition[PositionEnum.ThirdManDeep];
		coordinate [8] = fielderPosition[PositionEnum.PointDeepCover];
	}

	/// <summary>
	/// aggressivePace[3]; slot 0 reads Slip2 and slot 1 SquareLegDeepForward, the same keys as
	/// slots 0 and 1 of DefensivePaceOldBall.
	/// </summary>
	void AttackPaceInSwingPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.SquareLegDeepForward];
		coordinate [2] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [3] = fielderPosition[PositionEnum.MidWicket];
		coordinate [4] = fielderPosition[PositionEnum.ThirdManDeep];
		coordinate [5] = fielderPosition[PositionEnum.PointBackward];
		coordinate [6] = fielderPosition[PositionEnum.Cover];
		coordinate [7] = fielderPosition[PositionEnum.MidOff];
		coordinate [8] = fielderPosition[PositionEnum.MidOn];
	}

	/// <summary>
	/// defensivePace[4], drawn when GetRandomDefensivePace picks 4.
	/// </summary>
	void DefensivePaceInSwing()
	{
		coordinate [0] = fielderPosition[PositionEnum.Gully];
		coordinate [1] = fielderPosition[PositionEnum.FlySlip];
		coordinate [2] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [3] = fielderPosition[PositionEnum.LongOn];
		coordinate [4] = fielderPosition[PositionEnum.MidWicket];
		coordinate [5] = fielderPosition[PositionEnum.CoverPoint];
		coordinate [6] = fielderPosition[PositionEnum.LongOff];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.PointDeepBackward];
	}
	#endregion

	#region medium pace Field

	/// <summary>
	/// aggressivePace[4]. Slots 4 to 8 read the same keys as DefensiveMediumPace, so changing those
	/// slots in one setup leaves the two differing there.
	/// </summary>
	void AttackMediumPacePowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip2];
		coordinate [2] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [3] = fielderPosition[PositionEnum.MidWicketDeep];
		coordinate [4] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [5] = fielderPosition[PositionEnum.Point];
		coordinate [6] = fielderPosition[PositionEnum.Cover];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.ThirdManDeep];
	}

	/// <summary>
	/// defensivePace[5]; it differs from AttackMediumPacePowerPlay only in slots 0 to 3.
	/// </summary>
	void DefensiveMediumPace()
	{
		coordinate [0] = fielderPosition[PositionEnum.FineLeg];
		coordinate [1] = fielderPosition[PositionEnum.MidWicketDeep];
		coordinate [2] = fielderPosition[PositionEnum.Slip2];
		coordinate [3] = fielderPosition[PositionEnum.Gully];
		coordinate [4] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [5] = fielderPosition[PositionEnum.Point];
		coordinate [6] = fielderPosition[PositionEnum.Cover];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.ThirdManDeep];
	}
	#endregion

	#region spin field setup

	/// <summary>
	/// aggressiveSpin[0]. Slots 1, 3, 4, 6 and 7 read the same keys as DefensiveSpin, and slot 1's
	/// MidWicketShort is the value from fieldPosition.shortOn1.
	/// </summary>
	void AttackSpinPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Sillypoint];
		coordinate [1] = fielderPosition[PositionEnum.MidWicketShort];
		coordinate [2] = fielderPosition[PositionEnum.PointBackward];
		coordinate [3] = fielderPosition[PositionEnum.CoverPoint];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.MidWicket];
		coordinate [6] = fielderPosition[PositionEnum.MidOff];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.PointDeep];
	}

	/// <summary>
	/// defensiveSpin[0], the setup the example in GetRandomDefensiveSpin traces.
	/// </summary>
	void DefensiveSpin()
	{
		coordinate [0] = fielderPosition[PositionEnum.Point];
		coordinate [1] = fielderPosition[PositionEnum.MidWicketShort];
		coordinate [2] = fielderPosition[PositionEnum.ThirdManSquare];
		coordinate [3] = fielderPosition[PositionEnum.CoverPoint];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.SquareLegDeep];
		coordinate [6] = fielderPosition[PositionEnum.MidOff];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.CoverDeepExtraCover];
	}
	#endregion

	#region fast bowler field setup

	/// <summary>
	/// aggressivePace[5] despite its region. It differs from AttackMidiumPaceOldBallPowerPlay only
	/// in slots 3 and 4, PointBackward and CoverPoint against Point and Cover.
	/// </summary>
	void AttackPaceLegCutterPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip2];
		coordinate [2] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [3] = fielderPosition[PositionEnum.PointBackward];
		coordinate [4] = fielderPosition[PositionEnum.CoverPoint];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.ThirdMan];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}
	#endregion

	#region Leg spin

	/// <summary>
	/// aggressiveSpin[1]; slot 1 reads MidWicketShort, which comes from fieldPosition.shortOn1.
	/// </summary>
	void AttackLegSpinPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip6];
		coordinate [1] = fielderPosition[PositionEnum.MidWicketShort];
		coordinate [2] = fielderPosition[PositionEnum.LegSlip];
		coordinate [3] = fielderPosition[PositionEnum.Point];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.SquareLegBackward];
		coordinate [8] = fielderPosition[PositionEnum.SquareLegDeepForward];
	}

	/// <summary>
	/// defensiveSpin[1], drawn when GetRandomDefensiveSpin picks 1.
	/// </summary>
	void DefensiveLegSpin()
	{
		coordinate [0] = fielderPosition[PositionEnum.Gully];
		coordinate [1] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [2] = fielderPosition[PositionEnum.MidOn];
		coordinate [3] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [4] = fielderPosition[PositionEnum.LegGully];
		coordinate [5] = fielderPosition[PositionEnum.PointDeep];
		coordinate [6] = fielderPosition[PositionEnum.MidOff];
		coordinate [7] = fielderPosition[PositionEnum.MidWicket];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}

	/// <summary>
	/// aggressiveSpin[2]; slots 5 to 8 read the same keys as AttackOffSpinWidePowerPlay.
	/// </summary>
	void AttackLegSpinWidePowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip7];
		coordinate [1] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [2] = fielderPosition[PositionEnum.PointBackward];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.LongOnWide];
		coordinate [8] = fielderPosition[PositionEnum.SquareLegDeep];
	}

	/// <summary>
	/// aggressiveSpin[3], drawn when GetRandomAggresiveSpin picks 3.
	/// </summary>
	void AttackLegSpinOrthodoxPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip7];
		coordinate [1] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [2] = fielderPosition[PositionEnum.PointBackward];
		coordinate [3] = fielderPosition[PositionEnum.CoverPoint];
		coordinate [4] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.FineLegDeep];
		coordinate [8] = fielderPosition[PositionEnum.LongOnWide];
	}

	/// <summary>
	/// defensiveSpin[2], although it is declared after the two attacking leg spin setups.
	/// </summary>
	void DefensiveLegSpinOrthodox()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip6];
		coordinate [1] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [2] = fielderPosition[PositionEnum.Gully];
		coordinate [3] = fielderPosition[PositionEnum.PointDeepCover];
		coordinate [4] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.LongOn];
		coordinate [7] = fielderPosition[PositionEnum.SquareLegDeep];
		coordinate [8] = fielderPosition[PositionEnum.MidWicketForward];
	}

	/// <summary>
	/// defensiveSpin[3]; slot 0 reads Slip6, the same key as slot 0 of DefensiveLegSpinOrthodox.
	/// </summary>
	void DefensiveLegSpinWide()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip6];
		coordinate [1] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.MidOff];
		coordinate [5] = fielderPosition[PositionEnum.MidWicket];
		coordinate [6] = fielderPosition[PositionEnum.FineLeg];
		coordinate [7] = fielderPosition[PositionEnum.LongOn];
		coordinate [8] = fielderPosition[PositionEnum.MidWicketDeep];
	}
	#endregion

	#region medium pace old ball field


	/// <summary>
	/// aggressivePace[6], one chance in eight in GetRandomAggresivePace.
	/// </summary>
	void AttackMidiumPaceOldBallPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip2];
		coordinate [2] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [3] = fielderPosition[PositionEnum.Point];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.ThirdMan];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}

	/// <summary>
	/// defensivePace[6]. It differs from AttackMidiumPaceOldBallPowerPlay only in slots 3, 4 and 5,
	/// PointDeep, ExtraCover and LongOff against Point, Cover and MidOff.
	/// </summary>
	void DefensiveMidiumPaceOldBall()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip2];
		coordinate [2] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [3] = fielderPosition[PositionEnum.PointDeep];
		coordinate [4] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [5] = fielderPosition[PositionEnum.LongOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.ThirdMan];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}
	#endregion

	#region offspin

	/// <summary>
	/// aggressiveSpin[4], drawn when GetRandomAggresiveSpin picks 4.
	/// </summary>
	void AttackOffSpinAroundWicketPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [1] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [2] = fielderPosition[PositionEnum.SquareLegBackward];
		coordinate [3] = fielderPosition[PositionEnum.LegGully];
		coordinate [4] = fielderPosition[PositionEnum.Point];
		coordinate [5] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [8] = fielderPosition[PositionEnum.MidWicketDeep];
	}

	/// <summary>
	/// defensiveSpin[4]. It differs from AttackOffSpinAroundWicketPowerPlay only in slots 2 and 3,
	/// FineLegShort and ThirdMan against SquareLegBackward and LegGully.
	/// </summary>
	void DefensiveOffSpinAroundWicket()
	{
		coordinate [0] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [1] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [2] = fielderPosition[PositionEnum.FineLegShort];
		coordinate [3] = fielderPosition[PositionEnum.ThirdMan];
		coordinate [4] = fielderPosition[PositionEnum.Point];
		coordinate [5] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [8] = fielderPosition[PositionEnum.MidWicketDeep];
	}

	/// <summary>
	/// aggressiveSpin[5]; slots 0 and 1 read Slip6 and Slip7.
	/// </summary>
	void AttackOffSpinPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip6];
		coordinate [1] = fielderPosition[PositionEnum.Slip7];
		coordinate [2] = fielderPosition[PositionEnum.PointForward];
		coordinate [3] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [4] = fielderPosition[PositionEnum.MidOff];
		coordinate [5] = fielderPosition[PositionEnum.MidOn];
		coordinate [6] = fielderPosition[PositionEnum.SquareLegBackward];
		coordinate [7] = fielderPosition[PositionEnum.MidWicketDeep];
		coordinate [8] = fielderPosition[PositionEnum.LongOn];
	}

	/// <summary>
	/// aggressiveSpin[6]; it shares slots 5 to 8 with AttackLegSpinWidePowerPlay.
	/// </summary>
	void AttackOffSpinWidePowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [1] = fielderPosition[PositionEnum.LegGully];
		coordinate [2] = fielderPosition[PositionEnum.LegSlip];
		coordinate [3] = fielderPosition[PositionEnum.Point];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.MidOff];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.LongOnWide];
		coordinate [8] = fielderPosition[PositionEnum.SquareLegDeep];
	}

	/// <summary>
	/// aggressiveSpin[7], drawn when GetRandomAggresiveSpin picks 7.
	/// </summary>
	void AttackOffSpinOrthodoxPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip7];
		coordinate [1] = fielderPosition[PositionEnum.Gully];
		coordinate [2] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [3] = fielderPosition[PositionEnum.PointForward];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [6] = fielderPosition[PositionEnum.MidOff];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.MidWicketDeep];
	}

	/// <summary>
	/// defensiveSpin[5]; slot 1 reads Gully and slot 3 PointForward, the same keys as the same
	/// slots of AttackOffSpinOrthodoxPowerPlay.
	/// </summary>
	void DefensiveOffSpinOrthodox()
	{
		coordinate [0] = fielderPosition[PositionEnum.ThirdMan];
		coordinate [1] = fielderPosition[PositionEnum.Gully];
		coordinate [2] = fielderPosition[PositionEnum.SquareLegDeepForward];
		coordinate [3] = fielderPosition[PositionEnum.PointForward];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.CoverDeepExtraCover];
		coordinate [6] = fielderPosition[PositionEnum.LongOff];
		coordinate [7] = fielderPosition[PositionEnum.LongOn];
		coordinate [8] = fielderPosition[PositionEnum.FineLegDeep];
	}

	/// <summary>
	/// aggressiveSpin[8]; slot 1's MidWicketShort comes from fieldPosition.shortOn1.
	/// </summary>
	void AttackRightArmOffSpinPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip6];
		coordinate [1] = fielderPosition[PositionEnum.MidWicketShort];
		coordinate [2] = fielderPosition[PositionEnum.ShortLeg];
		coordinate [3] = fielderPosition[PositionEnum.Point];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [6] = fielderPosition[PositionEnum.MidOff];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.LongOnWide];
	}

	/// <summary>
	/// defensiveSpin[6], the last index GetRandomDefensiveSpin can draw.
	/// </summary>
	void DefensiveRightArmOffSpin()
	{
		coordinate [0] = fielderPosition[PositionEnum.ThirdMan];
		coordinate [1] = fielderPosition[PositionEnum.MidWicketShort];
		coordinate [2] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [3] = fielderPosition[PositionEnum.Point];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.CoverDeepExtraCover];
		coordinate [6] = fielderPosition[PositionEnum.MidOff];
		coordinate [7] = fielderPosition[PositionEnum.LongOn];
		coordinate [8] = fielderPosition[PositionEnum.MidWicketDeep];
	}

	/// <summary>
	/// aggressivePace[7], so GetRandomAggresivePace can return it even though it is declared in the
	/// offspin region; it is not in any spin pool.
	/// </summary>
	void StandardField()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.Slip3];
		coordinate [2] = fielderPosition[PositionEnum.Cover];
		coordinate [3] = fielderPosition[PositionEnum.MidOff];
		coordinate [4] = fielderPosition[PositionEnum.MidOn];
		coordinate [5] = fielderPosition[PositionEnum.MidWicket];
		coordinate [6] = fielderPosition[PositionEnum.SquareLegBackward];
		coordinate [7] = fielderPosition[PositionEnum.ThirdManDeep];
		coordinate [8] = fielderPosition[PositionEnum.FineLegDeep];
	}


	/// <summary>
	/// aggressiveSpin[9], the last index GetRandomAggresiveSpin can draw.
	/// </summary>
	void FullAttackBodyLineLegPowerPlay()
	{
		coordinate [0] = fielderPosition[PositionEnum.MidWicketShort];
		coordinate [1] = fielderPosition[PositionEnum.SquareLegForward];
		coordinate [2] = fielderPosition[PositionEnum.Slip2];
		coordinate [3] = fielderPosition[PositionEnum.LegGully];
		coordinate [4] = fielderPosition[PositionEnum.LegSlip];
		coordinate [5] = fielderPosition[PositionEnum.Cover];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [8] = fielderPosition[PositionEnum.Gully];
	}
	#endregion


	#region custom FIeld setup

	/// <summary>
	/// aggressiveCustom[0], reached only by GetAggressiveSetup(0).
	/// </summary>
	void AggressiveCustom1()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.ShortLegBackward];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.MidOff];
		coordinate [5] = fielderPosition[PositionEnum.MidOn];
		coordinate [6] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [7] = fielderPosition[PositionEnum.MidWicket];
		coordinate [8] = fielderPosition[PositionEnum.LongOff];
	}

	/// <summary>
	/// aggressiveCustom[1], reached by GetAggressiveSetup(1); slot 1 reads SillyMidOff.
	/// </summary>
	void AggressiveCustom2()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip1];
		coordinate [1] = fielderPosition[PositionEnum.SillyMidOff];
		coordinate [2] = fielderPosition[PositionEnum.PointBackward];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.MidOn];
		coordinate [5] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [6] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [7] = fielderPosition[PositionEnum.MidWicket];
		coordinate [8] = fielderPosition[PositionEnum.ThirdManFine];
	}

	/// <summary>
	/// aggressiveCustom[2], reached by GetAggressiveSetup(2). It differs from AggressiveCustom4
	/// only in slots 0 and 8, Slip3 and LongOn against Slip2 and FineLeg.
	/// </summary>
	void AggressiveCustom3()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip3];
		coordinate [1] = fielderPosition[PositionEnum.MidOff];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.MidWicket];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.SillyMidOn];
		coordinate [8] = fielderPosition[PositionEnum.LongOn];
	}

	/// <summary>
	/// aggressiveCustom[3], reached by GetAggressiveSetup(3), the highest valid index.
	/// </summary>
	void AggressiveCustom4()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.MidOff];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.Cover];
		coordinate [4] = fielderPosition[PositionEnum.MidWicket];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.SillyMidOn];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}

	/// <summary>
	/// normalCustom[0], reached by GetNormalSetup(0).
	/// </summary>
	void NormalCustom1()
	{
		coordinate [0] = fielderPosition[PositionEnum.Slip2];
		coordinate [1] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.PointDeepCover];
		coordinate [4] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidWicket];
		coordinate [7] = fielderPosition[PositionEnum.MidOn];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}

	/// <summary>
	/// normalCustom[1], reached by GetNormalSetup(1); slot 0 reads FlySlip.
	/// </summary>
	void NormalCustom2()
	{
		coordinate [0] = fielderPosition[PositionEnum.FlySlip];
		coordinate [1] = fielderPosition[PositionEnum.MidOff];
		coordinate [2] = fielderPosition[PositionEnum.Point];
		coordinate [3] = fielderPosition[PositionEnum.PointDeepBackward];
		coordinate [4] = fielderPosition[PositionEnum.Cover];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidWicket];
		coordinate [7] = fielderPosition[PositionEnum.LongOff];
		coordinate [8] = fielderPosition[PositionEnum.LongOn];
	}

	/// <summary>
	/// normalCustom[2], reached by GetNormalSetup(2); slot 2's MidOffShort comes from
	/// fieldPosition.shortOff2.
	/// </summary>
	void NormalCustom3()
	{
		coordinate [0] = fielderPosition[PositionEnum.CoverPoint];
		coordinate [1] = fielderPosition[PositionEnum.Gully];
		coordinate [2] = fielderPosition[PositionEnum.MidOffShort];
		coordinate [3] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [4] = fielderPosition[PositionEnum.MidOnDeep];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidWicket];
		coordinate [7] = fielderPosition[PositionEnum.MidWicketDeep];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}

	/// <summary>
	/// normalCustom[3], reached by GetNormalSetup(3).
	/// </summary>
	void NormalCustom4()
	{
		coordinate [0] = fielderPosition[PositionEnum.ExtraCover];
		coordinate [1] = fielderPosition[PositionEnum.Gully];
		coordinate [2] = fielderPosition[PositionEnum.PointForward];
		coordinate [3] = fielderPosition[PositionEnum.LongOff];
		coordinate [4] = fielderPosition[PositionEnum.MidOn];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidWicket];
		coordinate [7] = fielderPosition[PositionEnum.FineLegSquare];
		coordinate [8] = fielderPosition[PositionEnum.LongOnStraight];
	}

	/// <summary>
	/// defensiveCustom[0], reached by GetDefesnisveSetup(0); slot 2's CoverShort comes from
	/// fieldPosition.shortOff1.
	/// </summary>
	void DefensiveCustom1()
	{
		coordinate [0] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [1] = fielderPosition[PositionEnum.Point];
		coordinate [2] = fielderPosition[PositionEnum.CoverShort];
		coordinate [3] = fielderPosition[PositionEnum.ThirdManDeep];
		coordinate [4] = fielderPosition[PositionEnum.CoverDeep];
		coordinate [5] = fielderPosition[PositionEnum.SquareLeg];
		coordinate [6] = fielderPosition[PositionEnum.MidWicketDeep];
		coordinate [7] = fielderPosition[PositionEnum.LongOn];
		coordinate [8] = fielderPosition[PositionEnum.FineLegDeep];
	}

	/// <summary>
	/// defensiveCustom[1], reached by GetDefesnisveSetup(1); slot 1 also reads CoverShort.
	/// </summary>
	void DefensiveCustom2()
	{
		coordinate [0] = fielderPosition[PositionEnum.MidOff];
		coordinate [1] = fielderPosition[PositionEnum.CoverShort];
		coordinate [2] = fielderPosition[PositionEnum.LongOffStraight];
		coordinate [3] = fielderPosition[PositionEnum.PointDeepBackward];
		coordinate [4] = fielderPosition[PositionEnum.CoverDeepExtraCover];
		coordinate [5] = fielderPosition[PositionEnum.SquareLegBackward];
		coordinate [6] = fielderPosition[PositionEnum.MidOn];
		coordinate [7] = fielderPosition[PositionEnum.MidWicketForward];
		coordinate [8] = fielderPosition[PositionEnum.FineLeg];
	}

	/// <summary>
	/// defensiveCustom[2], reached by GetDefesnisveSetup(2); slot 8's MidOnShort comes from
	/// fieldPosition.shortOn2.
	/// </summary>
	void DefensiveCustom3()
	{
		coordinate [0] = fielderPosition[PositionEnum.ThirdManSquare];
		coordinate [1] = fielderPosition[PositionEnum.MidOffDeep];
		coordinate [2] = fielderPosition[PositionEnum.PointForward];
		coordinate [3] = fielderPosition[PositionEnum.CoverDeep];
		coordinate [4] = fielderPosition[PositionEnum.FineLeg];
		coordinate [5] = fielderPosition[PositionEnum.SquareLegDeep];
		coordinate [6] = fielderPosition[PositionEnum.MidWicketForward];
		coordinate [7] = fielderPosition[PositionEnum.LongOn];
		coordinate [8] = fielderPosition[PositionEnum.MidOnShort];
	}

	/// <summary>
	/// defensiveCustom[3], reached by GetDefesnisveSetup(3), the highest valid index.
	/// </summary>
	void DefensiveCustom4()
	{
		coordinate [0] = fielderPosition[PositionEnum.ThirdManDeep];
		coordinate [1] = fielderPosition[PositionEnum.LongOff];
		coordinate [2] = fielderPosition[PositionEnum.PointForward];
		coordinate [3] = fielderPosition[PositionEnum.CoverDeep];
		coordinate [4] = fielderPosition[PositionEnum.MidOnDeep];
		coordinate [5] = fielderPosition[PositionEnum.SquareLegDeepBackWard];
		coordinate [6] = fielderPosition[PositionEnum.MidWicketDeep];
		coordinate [7] = fielderPosition[PositionEnum.LongOnWide];
		coordinate [8] = fielderPosition[PositionEnum.ShortLegBackward];
	}
	#endregion


	/// <summary>
	/// Fills the eight-entry aggressive pace pool. GetRandomAggresivePace passes this array's
	/// length to Random.Range, so adding a setup means growing the size and assigning the new slot.
	/// A slot left null would throw NullReferenceException when drawn and invoked.
	/// </summary>
	void InitAggressivePace()
	{
		aggressivePace = new System.Action[8];
		aggressivePace [0] = AttackPacePowerPlay;
		aggressivePace [1] = AttackPaceNewBallPowerPlay;
		aggressivePace [2] = AttackPaceOldBallPowerPlay;
		aggressivePace [3] = AttackPaceInSwingPowerPlay;
		aggressivePace [4] = AttackMediumPacePowerPlay;
		aggressivePace [5] = AttackPaceLegCutterPowerPlay;
		aggressivePace [6] = AttackMidiumPaceOldBallPowerPlay;
		// Index 7 is the highest, matching the size 8 above.
		aggressivePace [7] = StandardField;
	}

	/// <summary>
	/// Seven defensive pace setups; the same size-and-assign rule as InitAggressivePace applies.
	/// </summary>
	void InitDefensivePace()
	{
		defensivePace = new System.Action[7];
		defensivePace [0] = DefensivePaceField;
		defensivePace [1] = FullDefensivePace;
		defensivePace [2] = DefensivePaceNewBall;
		defensivePace [3] = DefensivePaceOldBall;
		defensivePace [4] = DefensivePaceInSwing;
		defensivePace [5] = DefensiveMediumPace;
		defensivePace [6] = DefensiveMidiumPaceOldBall;
	}

	/// <summary>
	/// Ten aggressive spin setups, including FullAttackBodyLineLegPowerPlay at index 9.
	/// </summary>
	void InitAggressiveSpin()
	{
		aggressiveSpin = new System.Action[10];
		aggressiveSpin [0] = AttackSpinPowerPlay;
		aggressiveSpin [1] = AttackLegSpinPowerPlay;
		aggressiveSpin [2] = AttackLegSpinWidePowerPlay;
		aggressiveSpin [3] = AttackLegSpinOrthodoxPowerPlay;
		aggressiveSpin [4] = AttackOffSpinAroundWicketPowerPlay;
		aggressiveSpin [5] = AttackOffSpinPowerPlay;
		aggressiveSpin [6] = AttackOffSpinWidePowerPlay;
		aggressiveSpin [7] = AttackOffSpinOrthodoxPowerPlay;
		aggressiveSpin [8] = AttackRightArmOffSpinPowerPlay;
		aggressiveSpin [9] = FullAttackBodyLineLegPowerPlay;
	}

	/// <summary>
	/// Seven defensive spin setups; these indexes, 0 to 6, are exactly what GetRandomDefensiveSpin
	/// can draw.
	/// </summary>
	void InitDefensiveSpin()
	{
		defensiveSpin = new System.Action[7];
		defensiveSpin [0] = DefensiveSpin;
		defensiveSpin [1] = DefensiveLegSpin;
		defensiveSpin [2] = DefensiveLegSpinOrthodox;
		defensiveSpin [3] = DefensiveLegSpinWide;
		defensiveSpin [4] = DefensiveOffSpinAroundWicket;
		defensiveSpin [5] = DefensiveOffSpinOrthodox;
		defensiveSpin [6] = DefensiveRightArmOffSpin;
	}

	/// <summary>
	/// The custom pools are indexed by callers, so each delegate's position here is part of the
	/// public behaviour. GetNormalSetup(1) means NormalCustom2 only because of the assignment
	/// below, and reordering these lines changes what callers get.
	/// </summary>
	void InitCustomFieldSetup()
	{
		// Each custom pool has four entries, which fixes the valid index range at 0 to 3 for all
		// three index-driven getters.
		aggressiveCustom = new System.Action[4];
		defensiveCustom = new System.Action[4];
		normalCustom = new System.Action[4];

		aggressiveCustom [0] = AggressiveCustom1;
		aggressiveCustom [1] = AggressiveCustom2;
		aggressiveCustom [2] = AggressiveCustom3;
		aggressiveCustom [3] = AggressiveCustom4;

		normalCustom [0] = NormalCustom1;
		normalCustom [1] = NormalCustom2;
		normalCustom [2] = NormalCustom3;
		normalCustom [3] = NormalCustom4;

		defensiveCustom [0] = DefensiveCustom1;
		defensiveCustom [1] = DefensiveCustom2;
		defensiveCustom [2] = DefensiveCustom3;
		defensiveCustom [3] = DefensiveCustom4;

	}

}
