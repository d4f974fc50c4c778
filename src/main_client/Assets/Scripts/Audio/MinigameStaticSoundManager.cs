/*
 * Sound registry for the minigame. Awake stores the component in the public static instance and
 * indexes seventeen Inspector-assigned SoundsTemp entries by MinigameSounds. Commentary, field and
 * ball-hit clips are returned by plain getters instead. Each SoundsTemp pairs a clip with an
 * AudioMixerSnapshot. Callers must run after Awake, because both instance and the dictionary are
 * only set there, and a second component waking later takes over the static field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class SoundsTemp {
	public AudioClip clip;
	public AudioMixerSnapshot snapShot;
}

public class MinigameStaticSoundManager : MonoBehaviour {

	/// <summary>
	/// Null until the first Awake; each later Awake overwrites it with its own component.
	/// </summary>
	public static MinigameStaticSoundManager instance = null;

	public SoundsTemp hit1;
	public SoundsTemp hit2;
	public SoundsTemp hitPerfect;
	public SoundsTemp fourEffect;
	public SoundsTemp sixEffect;
	public SoundsTemp runs;
	public SoundsTemp boundary;
	public SoundsTemp explosion;
	public SoundsTemp ball1;
	public SoundsTemp ball2;
	public SoundsTemp ball3;
	public SoundsTemp footstep;
	public SoundsTemp batsmanPad;
	public SoundsTemp npcOldMan;
	public SoundsTemp npcOldWoman;
	public SoundsTemp slingPull;
	public SoundsTemp slingRelease;

	[Header ("Commentary")]
	public AudioClip zeroCommentary;
	public AudioClip oneCommentary;
	public AudioClip twoCommentary;
	public AudioClip threeCommentary;
	public AudioClip fourCommentary;
	public AudioClip sixCommentary;
	public AudioClip sixPlusCommentary;
	public AudioClip fiftyCommentary;
	public AudioClip hundredCommentary;
	public AudioClip objectHitCommentary;
	public AudioClip hattrickCommentary;
	public AudioClip situationalCommentary;

	[Header ("Field")]
	public AudioClip ambience;
	public AudioClip fielderChatterOut;
	public AudioClip fielderChatterNotOut;
	public AudioClip turnPanel;

	[Header ("Ball Hit")]
	public AudioClip ballHitWall;
	public AudioClip ballHitChicken;
	public AudioClip ballHitDog;
	public AudioClip ballHitGlass;
	public AudioClip ballHitTree;
	public AudioClip ballHitElephant;
	/// <summary>
	/// Position i holds the clip for stump i, as read by GetBallHitStamps.
	/// </summary>
	public List<AudioClip> ballHitStamps;

	/// <summary>
	/// Filled once in Awake. Dictionary.Add throws if a key repeats, so each MinigameSounds key may
	/// be added only once.
	/// </summary>
	private Dictionary<MinigameSounds, SoundsTemp> miniGameSounds;

	void Awake ()
	{
		instance = this;

		miniGameSounds = new Dictionary<MinigameSounds, SoundsTemp> ();
		miniGameSounds.Add (MinigameSounds.HIT1, hit1);
		miniGameSounds.Add (MinigameSounds.HIT2, hit2);
		miniGameSounds.Add (MinigameSounds.HIT_PERFECT, hitPerfect);
		miniGameSounds.Add (MinigameSounds.FOUR_EFFECT, fourEffect);
		miniGameSounds.Add (MinigameSounds.SIX_EFFECT, sixEffect);
		miniGameSounds.Add (MinigameSounds.RUNS, runs);
		miniGameSounds.Add (MinigameSounds.BOUNDARY, boundary);
		miniGameSounds.Add (MinigameSounds.EXPLOSION, explosion);
		miniGameSounds.Add (MinigameSounds.BALL1, ball1);
		miniGameSounds.Add (MinigameSounds.BALL2, ball2);
		miniGameSounds.Add (MinigameSounds.BALL3, ball3);
		miniGameSounds.Add (MinigameSounds.FOOTSTEP, footstep);
		miniGameSounds.Add (MinigameSounds.BATSMANPAD, batsmanPad);
		miniGameSounds.Add (MinigameSounds.NPCOLDMAN, npcOldMan);
		miniGameSounds.Add (MinigameSounds.NPCOLDWOMAN, npcOldWoman);
		miniGameSounds.Add (MinigameSounds.SLINGPULL, slingPull);
		miniGameSounds.Add (MinigameSounds.SLINGRELEASE, slingRelease);
	}

	public SoundsTemp GetMiniGameSounds (MinigameSounds soundName) {
		// The indexer throws KeyNotFoundException for any MinigameSounds value not added in Awake.
		// An entry left empty in the Inspector still returns a SoundsTemp, with a null clip,
		// because Unity creates serialized class fields.
		return miniGameSounds [soundName];
	}

	/// <summary>
	/// These getters hand back the Inspector reference unchanged, so an unassigned clip comes back
	/// as null.
	/// </summary>
	public AudioClip GetZeroCommentary () {
		return zeroCommentary;
	}

	public AudioClip GetOneCommentary () {
		return oneCommentary;
	}

	public AudioClip GetTwoCommentary () {
		return twoCommentary;
	}

	public AudioClip GetThreeCommentary () {
		return threeCommentary;
	}

	public AudioClip GetFourCommentary () {
		return fourCommentary;
	}

	public AudioClip GetSixCommentary () {
		return sixCommentary;
	}

	public AudioClip GetSixPlusCommentary () {
		return sixPlusCommentary;
	}

	public AudioClip GetFiftyCommentary () {
		return fiftyCommentary;
	}

	public AudioClip GetHundredCommentary () {
		return hundredCommentary;
	}

	public AudioClip GetObjectHitCommentary () {
		return objectHitCommentary;
	}

	public AudioClip GetHattrickCommentary () {
		return hattrickCommentary;
	}

	public AudioClip GetSituationalCommentary () {
		return situationalCommentary;
	}

	public AudioClip GetAmbienceSounds () {
		return ambience;
	}

	public AudioClip GetFielderChatterSounds (bool playerOut) {
		// true gives the out chatter and false the not-out chatter.
		return playerOut ? fielderChatterOut : fielderChatterNotOut;
	}

	public AudioClip GetTurnPanelSounds () {
		return turnPanel;
	}

	public AudioClip GetBallHitWall () {
		return ballHitWall;
	}

	public AudioClip GetBallHitChicken () {
		return ballHitChicken;
	}

	public AudioClip GetBallHitDog () {
		return ballHitDog;
	}

	public AudioClip GetBallHitGlass () {
		return ballHitGlass;
	}

	public AudioClip GetBallHitTree () {
		return ballHitTree;
	}

	public AudioClip GetBallHitElephant () {
		return ballHitElephant;
	}

	// A stump without its own clip answers null, and the caller falls back to stump 0.
	public AudioClip GetBallHitStamps (int stump) {
		// With three clips, stumps 0 to 2 each get their own clip, while -1 or 3 get null.
		if (stump >= 0 && stump < ballHitStamps.Count) {
			return ballHitStamps [stump];
		}
		return null;
	}
}
