/*
 * Animates a crowd by stepping the material's main texture offset through a list, one offset every
 * frameDuration seconds, and unloads the material on destroy.
 */
using UnityEngine;

public class Crowd : MonoBehaviour {
    public Material material;

    public Vector2[] offsets;

    int index;

    public float frameDuration;

    // Start is called before the first frame update
    void Start() {
        index = 0;
        Invoke("ChangeTexture", frameDuration);
    }

    void ChangeTexture() {
        material.SetTextureOffset("_MainTex", offsets[index]);
        index++;
        // Wraps back to the first offset after the last, so the cycle repeats without end.
        index %= offsets.Length;
        Invoke("ChangeTexture", frameDuration);
    }

    void OnDestroy() {
        Resources.UnloadAsset(material);
    }
}
