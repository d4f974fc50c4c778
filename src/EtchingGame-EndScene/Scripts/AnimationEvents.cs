/*
 * When an animation event calls it, this component switches on a particle effect and plays it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace AnyCart
{
    public class TextEvent: MonoBehaviour
    {
        public TextMeshProUGUI textMeshPro;
        public ParticleSystem lighting;

        private void Awake()
        {
            // This replaces any inspector value with the TextMeshProUGUI on this same GameObject.
            textMeshPro = GetComponent<TextMeshProUGUI>();
        }

        public void IncreaseTextValue()
        {
            Debug.LogError("INCERSERE");
            // The particle object must be activated first, because an inactive ParticleSystem does
            // not emit when Play is called.
            lighting.gameObject.SetActive(true);
            lighting.Play();
        }
    }
}
