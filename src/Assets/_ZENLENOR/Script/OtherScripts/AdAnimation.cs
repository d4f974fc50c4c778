/*
 * Scrolls the material's main texture sideways without end and unloads the material on destroy.
 */
using UnityEngine;

public class AdAnimation : MonoBehaviour {
    public Material material;


    // Update is called once per frame
    void Update() {
        // Moves 0.1 per second and wraps to 0 every 10 seconds.
        float offset = (Time.time * 0.1f) % 1f;
        Vector2 offsetVector = new Vector2(offset, 0);
        material.SetTextureOffset("_MainTex", offsetVector);
    }


    void OnDestroy() {
        Resources.UnloadAsset(material);
    }
}
