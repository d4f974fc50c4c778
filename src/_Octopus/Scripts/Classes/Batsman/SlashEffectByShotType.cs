/*
 * Plays the slash particle effect for every shot type except LEAVE.
 */
using UnityEngine;

public class SlashEffectByShotType : MonoBehaviour {
    public ParticleSystem slashEffect;

    public void PlayEffect(ShotTypes shotType) {
        if (shotType == ShotTypes.LEAVE) {
            return;
        }
        slashEffect.Play();
    }
}
