using UnityEngine;

public class RayRotateScript : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Adds 5 × speed × deltaTime degrees per frame, so speed 2 gives 10° per second. Lerp
        // clamps t, so one frame adds at most 5°.
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Lerp(transform.eulerAngles.z, transform.eulerAngles.z+5, Time.deltaTime*speed) );
    }
}
