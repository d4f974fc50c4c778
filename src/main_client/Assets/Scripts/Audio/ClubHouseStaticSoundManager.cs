/*
 * Holds the club house clips for one scene. Awake publishes the component as instance, Start maps
 * each ClubHouseSounds value to its serialized wrapper, and GetClubHouseSounds returns the wrapper
 * for a value. OnDestroy unloads the audio data of all five clips.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClubHouseSoundTemp {
	public AudioClip clip;
}

public class ClubHouseStaticSoundManager : MonoBehaviour {
	public static ClubHouseStaticSoundManager instance = null;

	public ClubHouseSoundTemp playerSwap;
	public ClubHouseSoundTemp playerBuy;
	public ClubHouseSoundTemp playerSell;
	public ClubHouseSoundTemp negotiateSuccess;
	public ClubHouseSoundTemp negotiateFailure;

	private Dictionary<ClubHouseSounds, ClubHouseSoundTemp> clubHouseSounds;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		clubHouseSounds = new Dictionary<ClubHouseSounds, ClubHouseSoundTemp> ();
		clubHouseSounds.Add (ClubHouseSounds.PlayerSwap, playerSwap);
		clubHouseSounds.Add (ClubHouseSounds.playerBuy, playerBuy);
		clubHouseSounds.Add (ClubHouseSounds.PlayerSell, playerSell);
		clubHouseSounds.Add (ClubHouseSounds.NegotiateSuccess, negotiateSuccess);
		clubHouseSounds.Add (ClubHouseSounds.NegotiateFailure, negotiateFailure);
	}

	public ClubHouseSoundTemp GetClubHouseSounds (ClubHouseSounds soundName) {
		// Throws KeyNotFoundException for an unmapped value and NullReferenceException if called
		// before Start builds the table.
		return clubHouseSounds [soundName];
	}

	private void OnDestroy ()
	{
		playerSwap.clip.UnloadAudioData();
		playerBuy.clip.UnloadAudioData();
		playerSell.clip.UnloadAudioData();
		negotiateSuccess.clip.UnloadAudioData();
		negotiateFailure.clip.UnloadAudioData();
	}
}
