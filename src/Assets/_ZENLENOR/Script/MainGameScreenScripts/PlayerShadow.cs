/*
 * Draws a player's shadow as four UI bars, one for each light source. The sources stand 100 units
 * above ground points at the four corners, (±60, 0, ±60). Each frame, Update moves the object
 * under the player at ground height. It then resizes, rotates and fades each bar from the player's
 * distance to that source and the head height. Nothing runs until Initiate supplies a player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShadow : MonoBehaviour {
    /// <summary>
    /// Shared by every shadow; each Awake writes the same four values again.
    /// </summary>
    static Vector3[] lightSourceGrounds = new Vector3[4];

    static float sourceHeight = 100f;
    Transform targetPlayer;
    Transform headTransform;
    Image[] shadowBars = new Image[4];
    Vector3 position;
    Vector3 headPosition;

    private void Awake() {
        shadowBars[0] = transform.GetChild(0).GetComponent<Image>();
        shadowBars[1] = transform.GetChild(1).GetComponent<Image>();
        shadowBars[2] = transform.GetChild(2).GetComponent<Image>();
        shadowBars[3] = transform.GetChild(3).GetComponent<Image>();
        lightSourceGrounds[0] = new Vector3(-60, 0, 60);
        lightSourceGrounds[1] = new Vector3(60, 0, -60);
        lightSourceGrounds[2] = new Vector3(-60, 0, -60);
        lightSourceGrounds[3] = new Vector3(60, 0, 60);
        // y stays 0, since UpdatePositionRefs only copies x and z.
        position = Vector3.zero;
    }

    void Start() {
    }

    public void Initiate(Transform targetPlayer, Transform headTransform) {
        this.targetPlayer = targetPlayer;
        this.headTransform = headTransform;
    }

    // Update is called once per frame
    void Update() {
        if (targetPlayer != null) {
            UpdatePositionRefs();
            transform.position = position;
            for (int i = 0; i < 4; i++) {
                SetShadowRotationLength(shadowBars[i], lightSourceGrounds[i]);
            }
        }
    }
    void UpdatePositionRefs() {
        position.x = targetPlayer.position.x;
        position.z = targetPlayer.position.z;
        headPosition = position;
        headPosition.y = headTransform.position.y;
    }

    void SetShadowRotationLength(Image shadowImage, Vector3 sourceGround) {
        int sign = sourceGround.x > 0 ? 1 : -1;
        float distanceFromSourceGround = Utility.GetDistance(position, sourceGround);
        // Uses similar triangles. A head height of 1.8 at distance 50 gives 1.8 × 50 / 98.2 ≈
        // 0.92, which is drawn 40 times wider, about 36.7.
        float shadowLength = (headPosition.y * distanceFromSourceGround) / (sourceHeight - headPosition.y);

        shadowImage.rectTransform.sizeDelta = new Vector2(shadowLength * 40, 15.5f);
        Vector3 dir = (position - sourceGround).normalized;
        // Vector3.Angle is unsigned, from 0 to 180, so the sign comes from the side of x the
        // source sits on.
        float angle = Vector3.Angle(new Vector3(0, 0, 1), dir);
        shadowImage.rectTransform.localEulerAngles = new Vector3(0, 0, angle * sign);
        // Alpha falls linearly with distance: 55 units gives 0.5, and 110 or more gives 0.
        float colorValue = (110 - distanceFromSourceGround) / 110;
        colorValue = Mathf.Max(colorValue, 0);
        Color c = shadowImage.color;
        c.a = colorValue;
        shadowImage.color = c;
    }

}
