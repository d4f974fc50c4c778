/*
 * When any collider enters this object's trigger, moves the bird and leaf particle systems held by
 * RunTimeData to this object and plays them, then plays the tree-hit sound and reports a tree hit
 * to analytics.
 */
using UnityEngine;

public class BirdsFlyingController : MonoBehaviour
{
    ParticleSystem birdsFlyParticle;
    ParticleSystem leafFallingParticle;
    IAudioController audioController;
    // Start is called before the first frame update
    void Start()
    {
        // All instances share these two particle systems, so a hit on another tree moves them away
        // from this one.
        birdsFlyParticle = RunTimeData.instance.BirdsFlyAwayParticle;
        leafFallingParticle = RunTimeData.instance.LeafFallingParticle;
        audioController = AudioController.GetAudioController();
    }

    private void OnTriggerEnter(Collider col)
    {
        birdsFlyParticle.transform.position = transform.position;
        birdsFlyParticle.Play();

        leafFallingParticle.transform.position = transform.position;
        leafFallingParticle.Play();

        audioController.PlayBallHitTree();

        AnalyticsManager.Controller().TreeHit();
    }
}
