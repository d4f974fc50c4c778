/*
 * Destroys its own GameObject two seconds after Start by waiting in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destroy : MonoBehaviour {

	void Start () {

		StartCoroutine (DestroyRoutine ());
	}
	

	private IEnumerator DestroyRoutine()
	{
		yield return new WaitForSeconds (2.0f);
		Destroy (this.gameObject);
	}
}
