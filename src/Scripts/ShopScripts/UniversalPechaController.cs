using UnityEngine;

public class UniversalPechaController : MonoBehaviour
{
    public void PechaParticlePlay()
    {
    }
}
