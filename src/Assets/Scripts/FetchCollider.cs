/*
 * Turns the referenced player 180 degrees about its vertical axis and fires its selectionIdle
 * trigger whenever any collider enters, by trigger or by collision.
 */
using UnityEngine;

public class FetchCollider : MonoBehaviour 
{

	public Collider playerRotation;
	public Transform player;
	public Animator playerAnim;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
		OnColliderEnter (other);
	}

	void OnCollisionEnter(Collision collision)
	{
		OnColliderEnter (collision.collider);
	}

	void OnColliderEnter(Collider other)
	{				
		Debug.Log ("Collider");
		playerAnim.SetTrigger ("selectionIdle");
		player.transform.Rotate (0f, 180f, 0f);
	}
}
