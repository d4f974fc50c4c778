/*
 * Plays a catch or leave particle effect above a given player position, reached through a static
 * instance assigned in Awake.
 */
using UnityEngine;

public class OnFieldShout : MonoBehaviour {

	public ParticleSystem catchParticle;
	public ParticleSystem leaveParticle;

	public float positionDistance;

	private static OnFieldShout instance = null;

	public static OnFieldShout GetInstance() {
		return instance;
	}

	void Awake () {
		instance = this;
	}

	public void ShoutCatch(Vector3 playerPosition){
		// Vector3 is a struct, so raising y changes only this local copy and not the caller's
		// position.
		playerPosition.y += positionDistance;
		catchParticle.transform.position = playerPosition;
		catchParticle.Play();
	}

	public void ShoutLeave(Vector3 playerPosition){
		playerPosition.y += positionDistance;
		leaveParticle.transform.position = playerPosition;
		leaveParticle.Play();
	}
}
