/*
 * Activates the particle's GameObject before Play, so the burst works even when the object was
 * left inactive.
 */
using UnityEngine;

public class CoinParticle : MonoBehaviour
{
    public ParticleSystem coinParticle;

    public void Explosion()
    {
        coinParticle.gameObject.SetActive(true);
        coinParticle.Play();
    }
}
