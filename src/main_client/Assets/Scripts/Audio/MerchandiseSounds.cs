/*
 * Serializable wrapper that holds one merchandise clip so it can be assigned in the editor.
 */
using UnityEngine;

	[System.Serializable]
	public class MerchandiseSoundTemp {
		public AudioClip clip;
	}
