using UnityEngine;
using UnityEngine.UI;

/// <summary>
///This Script works for scrolling image ui. It creats a moving effet
/// </summary>
public class ScrollImage : MonoBehaviour
{
	//scroll image
    public Image scrollImage; 

	//material index of the renderer
    public int materialIndex;
    public Vector2 uvAnimationRate = new Vector2(0f, 0.13f);
	// texture string name
    public string textureName = "_MainTex";

	//temporary vector2
    Vector2 uvOffset = Vector2.zero;
    Vector2 tempVar;
	//speed multiplier
    public float speed;


    void Start()
    {
        // Only the y rate is kept, so the image scrolls vertically. Changes to uvAnimationRate
        // after Start have no effect.
        tempVar = new Vector2(0, uvAnimationRate.y);
    }

    void Update()
    {
		//this block is the final block that performs the scrolling
        uvOffset += (tempVar * Time.deltaTime * speed);
        scrollImage.material.SetTextureOffset(textureName, uvOffset);
    }
}
