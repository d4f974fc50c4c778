/*
 * Central sound player that keeps five AudioSource children alive across scenes and routes menu,
 * minigame, commentary and music requests to one of them. Awake grabs the sources, and Start reads
 * the stored sound and music switches, builds the common clip table and applies the matching mixer
 * snapshot. Minigame clips come from MinigameStaticSoundManager.instance, which SetMinigameSounds
 * must copy into miniGameStaticSounds before any method that reads it runs. soundOne is shared by
 * common, sling, chatter and turn-panel sounds, so its mixer group stays at whatever the last
 * caller set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioController : MonoBehaviour, IAudioController {
	/// <summary>
	/// Awake sets this to the most recently loaded controller, and GetAudioController hands it out
	/// as the interface.
	/// </summary>
	public static AudioController instance;

	// Music setting keys
	private const string SOUND = "sound";
	private const string MUSIC = "music";

	// audio players
	private AudioSource backgroundMusic;
	private AudioSource soundOne;
	private AudioSource miniGameSounds;
	private AudioSource commentary;
	private AudioSource ambientSounds;

	/// <summary>
	/// Starts true, so the first PlayRegularBackground call plays menu music;
	/// PlayMinigameBackground does nothing until that has happened.
	/// </summary>
	private bool isRegBG = true;
	public List<AudioClip> menuBGM;
	public List<AudioClip> miniGameBGM;

	// Common sounds
	public AudioClip sceneTransition;
	public AudioClip backButton;
	public AudioClip buttonTap;
	public AudioClip playMatch;
	public AudioClip purchase;
	public AudioClip scroll;
	public AudioClip instant;
	public AudioClip notification;
	public AudioClip energyRefill;
	public AudioClip coinsAdded;
	public AudioClip coinsSubstracted;
	public AudioClip tournamentWin;
	public AudioClip matchWon;
	public AudioClip matchLoss;
	public AudioClip coinToss;
	public AudioClip vsSound;
	public AudioClip chestOpen;

	public AudioMixerGroup ButtonGroup;
	public AudioMixerGroup ChatterGroup;

	public AudioMixerSnapshot BothOn;
	public AudioMixerSnapshot BothOff;
	public AudioMixerSnapshot OnlyMusic;
	public AudioMixerSnapshot OnlySound;

	// Tables for loading audio sources
	private Dictionary<CommonSounds, AudioClip> commonSounds;

	// music setting values
	private bool isSoundOn;
	private bool isMusicOn;

	// Current Minigame Info
	private MinigameStaticSoundManager miniGameStaticSounds;

    // Awake is called when the script instance is being loaded.
    private void Awake () {
		instance = this;
		// The object survives scene loads, so the sources and the background track keep playing
		// across scene changes.
		DontDestroyOnLoad (gameObject);

		// This needs at least five children in this exact order (music, general, minigame,
		// commentary, ambience); GetChild throws if there are fewer.
		backgroundMusic = transform.GetChild (0).GetComponent<AudioSource>();
		soundOne = transform.GetChild (1).GetComponent<AudioSource>();
		miniGameSounds = transform.GetChild (2).GetComponent<AudioSource>();
		commentary = transform.GetChild (3).GetComponent<AudioSource>();
		ambientSounds = transform.GetChild (4).GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () {

		// A missing key reads as 1, so both switches start on; any stored value other than 1
		// counts as off.
		int soundOn = PlayerPrefs.GetInt (SOUND, 1);
		isSoundOn = (soundOn == 1) ? true : false;

		int musicOn = (PlayerPrefs.GetInt (MUSIC, 1));
		isMusicOn = (musicOn == 1) ? true : false;

		// Runs after the flags are read, so UpdateAudioState applies the stored settings.
		InitCommonSounds ();
		UpdateAudioState ();
	}

	#region Sounds

	private void InitCommonSounds() {
		// Dictionary.Add throws on a repeated key, so each CommonSounds value may be mapped only
		// once.
		commonSounds = new Dictionary<CommonSounds, AudioClip> ();

		commonSounds.Add(CommonSounds.SceneTransition, sceneTransition);
		commonSounds.Add(CommonSounds.BackButton, backButton);
		commonSounds.Add(CommonSounds.ButtonTap, buttonTap);
		commonSounds.Add(CommonSounds.PlayMatch, playMatch);
		commonSounds.Add(CommonSounds.Purchase, purchase);
		commonSounds.Add(CommonSounds.Scroll, scroll);
		commonSounds.Add (CommonSounds.Instant, instant);
		commonSounds.Add(CommonSounds.Notification, notification);
		commonSounds.Add(CommonSounds.EnergyRefill, energyRefill);
		commonSounds.Add(CommonSounds.CoinsAdded, coinsAdded);
		commonSounds.Add(CommonSounds.CoinsSubstracted, coinsSubstracted);
		commonSounds.Add(CommonSounds.TournamentWin, tournamentWin);
		commonSounds.Add(CommonSounds.MatchWon, matchWon);
		commonSounds.Add(CommonSounds.MatchLoss, matchLoss);
		commonSounds.Add(CommonSounds.CoinToss, coinToss);
		commonSounds.Add(CommonSounds.VsSound, vsSound);
		commonSounds.Add (CommonSounds.ChestOpen, chestOpen);
	}

	/// <summary>
	/// Returns null if no controller has run Awake yet.
	/// </summary>
	public static IAudioController GetAudioController () {
		return instance;
	}

	public void PlayTrainingSounds() {}
	public void PlayPRBackground() {}

	public void PlayCommonSound (CommonSounds sound) {
		// Resets the group because PlayMinigameFielderChatter switches this shared source to
		// ChatterGroup.
		soundOne.outputAudioMixerGroup = ButtonGroup;
		// Throws if the enum value is not in the table, or if this is called before Start builds
		// it.
		soundOne.PlayOneShot (commonSounds [sound]);
	}

	public void PlayMinigameSounds (MinigameSounds soundName) {
		// Each of the three ball sounds cuts off whatever the minigame source is playing; other
		// sounds layer on top.
		if (soundName == MinigameSounds.BALL1 || soundName == MinigameSounds.BALL2 || soundName == MinigameSounds.BALL3) {
			miniGameSounds.Stop ();
		}
		// Throws NullReferenceException until SetMinigameSounds has run.
		SoundsTemp sound = miniGameStaticSounds.GetMiniGameSounds (soundName);
		// Fades the mixer to the clip's own snapshot over 0.5 seconds before the clip starts.
		sound.snapShot.TransitionTo (0.5f);
		miniGameSounds.PlayOneShot (sound.clip);
	}

	public void PlaySlingSounds (MinigameSounds soundName) {
		SoundsTemp sound = miniGameStaticSounds.GetMiniGameSounds (soundName);
		sound.snapShot.TransitionTo (0.5f);
		soundOne.Stop ();
		soundOne.PlayOneShot (sound.clip);
	}

	public void StopMinigameSounds () {
		miniGameSounds.Stop ();
	}

	public void SetMinigameSounds() {
		miniGameStaticSounds = MinigameStaticSoundManager.instance;
	}

	public void PlayFourCommentary () {
		// Stopping first and then assigning the clip lets a new commentary line replace the
		// current one instead of overlapping it; the commentary methods below all follow this
		// pattern.
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetFourCommentary ();
		commentary.Play ();
	}

	public void PlaySixCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetSixCommentary ();
		commentary.Play ();
	}

	public void PlayThreeCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetThreeCommentary ();
		commentary.Play ();
	}

	public void PlayTwoCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetTwoCommentary ();
		commentary.Play ();
	}

	public void PlayOneCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetOneCommentary ();
		commentary.Play ();
	}

	public void PlayZeroCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetZeroCommentary ();
		commentary.Play ();
	}

	public void PlaySixPlusCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetSixPlusCommentary ();
		commentary.Play ();
	}

	public void PlayFiftyCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetFiftyCommentary ();
		commentary.Play ();
	}

	public void PlayHundredCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetHundredCommentary ();
		commentary.Play ();
	}

	public void PlayObjectHitCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetObjectHitCommentary ();
		commentary.Play ();
	}

	public void PlayHattrickCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetHattrickCommentary ();
		commentary.Play ();
	}

	public void PlaySituationalCommentary () {
		commentary.Stop ();
		commentary.clip = miniGameStaticSounds.GetSituationalCommentary ();
		commentary.Play ();
	}

	public void PlayMinigameAmbience () {
		ambientSounds.Stop ();
		ambientSounds.PlayOneShot (miniGameStaticSounds.GetAmbienceSounds ());
	}

	public void PlayMinigameFielderChatter (bool playerOut) {
		soundOne.Stop ();
		// Stays set after this call, so later sling or turn-panel sounds on soundOne also go
		// through ChatterGroup until PlayCommonSound resets it.
		soundOne.outputAudioMixerGroup = ChatterGroup;
		if (playerOut) {
			soundOne.PlayOneShot (miniGameStaticSounds.GetFielderChatterSounds (true));
		} else {
			soundOne.PlayOneShot (miniGameStaticSounds.GetFielderChatterSounds (false));
		}
	} 

	public void PlayBallHitWall () {
		StopMinigameSounds();
		miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitWall());
	}

	public void PlayBallHitChicken () {
		StopMinigameSounds();
		miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitChicken());
	}

	public void PlayBallHitDog () {
		StopMinigameSounds();
		miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitDog());
	}

	public void PlayBallHitGlass () {
		StopMinigameSounds();
		miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitGlass());
	}

	public void PlayBallHitStamps (int stump) {
		StopMinigameSounds();
		// An AudioClip converts to false when it is null, so a stump with no clip falls back to
		// the clip for stump 0.
		if (miniGameStaticSounds.GetBallHitStamps(stump)) {
			miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitStamps (stump));
		} else {
			miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitStamps (0));
		}
	}

	public void PlayBallHitTree () {
		StopMinigameSounds();
		miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitTree());
	}

	public void PlayBallHitElephant () {
		StopMinigameSounds();
		miniGameSounds.PlayOneShot (miniGameStaticSounds.GetBallHitElephant());
	}

	public void PlayTurnPanelSounds () {
		// Stops the minigame source, but the clip itself plays on soundOne.
		StopMinigameSounds ();
		soundOne.PlayOneShot (miniGameStaticSounds.GetTurnPanelSounds ());
	} 

	#endregion

	#region Music

	public void PlayRegularBackground () {
		// Plays only when the flag is true and then clears it, so repeated calls don't restart the
		// menu track; PlayMinigameBackground sets it back.
		if (isRegBG) {
			backgroundMusic.Stop ();
			backgroundMusic.volume = 1.0f;
			// Random.Range with int arguments excludes the upper bound, so the index runs from 0
			// to Count-1; an empty list makes the indexing throw.
			backgroundMusic.clip = this.menuBGM [UnityEngine.Random.Range (0, this.menuBGM.Count)];
			backgroundMusic.Play ();
			isRegBG = false;
		}
	}

	public void PlayMinigameBackground () {
		// Runs only after a menu track has cleared the flag, and plays at 0.3 volume against the
		// menu's 1.0.
		if (!isRegBG) {
			backgroundMusic.Stop ();
			backgroundMusic.volume = 0.3f;
			backgroundMusic.clip = this.miniGameBGM [UnityEngine.Random.Range (0, this.miniGameBGM.Count)];
			backgroundMusic.Play ();
			isRegBG = true;
		}

	}

	#endregion


	// Music setting methods
	public void TurnOffMusic() {
		isMusicOn = false;
		UpdateAudioState ();
		// The setting is applied first and then saved under the same key that Start reads.
		PlayerPrefs.SetInt (MUSIC, 0);
	}
		
	public void TurnOnMusic() {
		isMusicOn = true;
		UpdateAudioState ();
		PlayerPrefs.SetInt (MUSIC, 1);
	}

	public void TurnOffSound() {
		isSoundOn = false;
		UpdateAudioState ();
		PlayerPrefs.SetInt (SOUND, 0);
	}

	public void TurnOnSound() {
		isSoundOn = true;
		UpdateAudioState ();
		PlayerPrefs.SetInt (SOUND, 1);
	}

	private void UpdateAudioState() {
		// The two switches pick one of four snapshots, and the minigame source volume follows only
		// the sound switch; for example, music off with sound on picks OnlySound at volume 0.1.
		if (isMusicOn && isSoundOn) {
			BothOn.TransitionTo (0.5f);
			miniGameSounds.volume = 0.1f;
		} else if (isMusicOn && !isSoundOn) {
			OnlyMusic.TransitionTo (0.5f);
			miniGameSounds.volume = 0f;
		} else if (!isMusicOn && isSoundOn) {
			OnlySound.TransitionTo (0.5f);
			miniGameSounds.volume = 0.1f;
		} else {
			BothOff.TransitionTo (0.5f);
			miniGameSounds.volume = 0f;
		}
	}

	public bool IsSoundOn() {
		return isSoundOn;
	}

	public bool IsMusicOn() {
		return isMusicOn;
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			backgroundMusic.Pause ();
			soundOne.Pause ();
			miniGameSounds.Pause ();
		} else {
			backgroundMusic.UnPause ();
			soundOne.UnPause ();
			miniGameSounds.UnPause ();

			// A source that is still idle after UnPause is started again from the start of its
			// assigned clip.
			if (!backgroundMusic.isPlaying) {
				backgroundMusic.Play ();
			}
			if (!soundOne.isPlaying) {
				soundOne.Play ();
			}
			if (!miniGameSounds.isPlaying) {
				miniGameSounds.Play ();
			}
		}
	}

}
