using UnityEngine;

public class UniversalPechaController : MonoBehaviour
{
    public GameObject pechaBuyHolder;

    public void ActivatePechaBuy()
    {
        pechaBuyHolder.SetActive(true);
    }

    public void PechaParticlePlay()
    {
    }
}
