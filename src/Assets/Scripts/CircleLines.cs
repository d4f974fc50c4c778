/*
 * Draws the boundary ring once at Start as a LineRenderer polyline of radius fieldRadius, lying
 * flat at y 0 and centred at x = z = 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircleLines : MonoBehaviour {

    private LineRenderer boundaryLine;
    private LineRenderer innerCircle;

    public float fieldRadius = 40;
    public float innerCircleRadius = 19;

    void Awake() {
        boundaryLine = transform.GetChild(0).GetComponent<LineRenderer>();
    }

    void Start() {
        ConstructBoundaryLine();
    }

    private void ConstructBoundaryLine() {
        List<Vector3> pointPositions = new List<Vector3>();
        Vector3 currentPos = new Vector3();

        // Steps of 3 degrees from 0 to 360 inclusive give 121 points. The last point repeats the
        // first and closes the ring.
        for (float i = 0; i <= 360; i += 3) {
            currentPos.x = fieldRadius * Mathf.Cos(i * Mathf.Deg2Rad);
            currentPos.z = fieldRadius * Mathf.Sin(i * Mathf.Deg2Rad);
            pointPositions.Add(currentPos);
        }
        boundaryLine.SetVertexCount(pointPositions.Count);
        boundaryLine.SetPositions(pointPositions.ToArray());
    }
}
