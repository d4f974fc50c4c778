/*
 * Holds the home screen clips for one scene. Awake publishes the component as instance, Start maps
 * each HomeScreenSounds value to its serialized wrapper, and GetHomeScreenSounds returns the
 * wrapper for a value. OnDestroy unloads the audio data of all five clips.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HomeSoundTemp {
	public AudioClip clip;
}

public class HomeScreenStaticSoundManager : MonoBehaviour {

	public static HomeScreenStaticSoundManager instance = null;

	public HomeSoundTemp dailyQuest;
	public HomeSoundTemp dailyQuestComplete;
	public HomeSoundTemp facilityAppear;
	public HomeSoundTemp upgradeComplete;
	public HomeSoundTemp facebookNotification;

	private Dictionary<HomeScreenSounds, HomeSoundTemp> homeScreenSounds;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		homeScreenSounds = new Dictionary<HomeScreenSounds, HomeSoundTemp> ();
		homeScreenSounds.Add (HomeScreenSounds.DailyQuest, dailyQuest);
		homeScreenSounds.Add (HomeScreenSounds.DailyQuestComplete, dailyQuestComplete);
		homeScreenSounds.Add (HomeScreenSounds.FacilityAppear, facilityAppear);
		homeScreenSounds.Add (HomeScreenSounds.UpgradeComplete, upgradeComplete);
		homeScreenSounds.Add (HomeScreenSounds.FacebookNotification, facebookNotification);
	}

	public HomeSoundTemp GetHomeScreenSounds (HomeScreenSounds soundName) {
		// Throws KeyNotFoundException for an unmapped value and NullReferenceException if called
		// before Start fills the table.
		return homeScreenSounds [soundName];
	}

	private void OnDestroy ()
	{
		dailyQuest.clip.UnloadAudioData();
		dailyQuestComplete.clip.UnloadAudioData();
		facilityAppear.clip.UnloadAudioData();
		upgradeComplete.clip.UnloadAudioData();
		facebookNotification.clip.UnloadAudioData();
	}
}
