using UnityEngine;

/// <summary>
///Creates ball dropping effect on the pitch. detect whether the colliding object has a Ball,
///then plays the pitch hit particle at the contact point
/// </summary>
public class BallDropOnPitchEffect : MonoBehaviour
{
    private Ball ball;

    public ParticleSystem pitchHit;

    void Start()
    {
        ball = RunTimeData.instance.Ball;
    }

	//invokes some ball hitting event on the ground.
    void OnCollisionEnter(Collision col)
    {
        // Any collider carrying a Ball triggers the effect, not only the cached one.
        if (col.collider.GetComponent<Ball>() != null)
        {
            // Only the first contact is used to place the particle.
            ContactPoint contact = col.contacts[0];
            pitchHit.transform.position = contact.point;
            pitchHit.Play();
        }
    }
}
