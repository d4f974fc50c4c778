using UnityEngine;

public static class Utility {

    public static float GetDistance(Vector3 from, Vector3 to) {
        return Vector3.Distance(from, to);
    }

    // Angle in degrees between the vector and the ground plane, positive upwards.
    public static float getAngleOfVectorFromGround(Vector3 vector) {
        float horizontal = new Vector2(vector.x, vector.z).magnitude;
        return (float)System.Math.Atan2(vector.y, horizontal) * Mathf.Rad2Deg;
    }

    // Velocity that carries a ball from launchPosition to destination at the given ground speed under gravity.
    // launchGroundPosition is the launch point at the destination's height.
    public static Vector3 GetBallVelocityToThrow(Vector3 launchPosition, Vector3 destination, Vector3 launchGroundPosition, float speed) {
        float gravity = -Physics.gravity.y;
        Vector3 groundDisplacement = destination - launchGroundPosition;
        groundDisplacement.y = 0;

        float time = groundDisplacement.magnitude / speed;
        float drop = launchPosition.y - destination.y;
        float verticalVelocity = (0.5f * gravity * time * time - drop) / time;

        Vector3 velocity = groundDisplacement.normalized * speed;
        velocity.y = verticalVelocity;
        return velocity;
    }

    // Where and when the ball, coming down, passes the given height; null when it never gets there.
    public static BallPositionInfo GetBallPositionTimeAtHeight(float height, Rigidbody rigidBody) {
        return PositionAtHeight(height, rigidBody, rigidBody.velocity.y);
    }

    // The same for a flat shot, which leaves the bat level.
    public static BallPositionInfo GetFlatBallPositionTimeAtHeight(float height, Rigidbody rigidBody) {
        return PositionAtHeight(height, rigidBody, 0);
    }

    private static BallPositionInfo PositionAtHeight(float height, Rigidbody rigidBody, float verticalVelocity) {
        float gravity = -Physics.gravity.y;
        Vector3 position = rigidBody.transform.position;

        // y + vt - g t^2 / 2 = height, the later root is the ball coming down
        float discriminant = verticalVelocity * verticalVelocity - 2 * gravity * (height - position.y);
        if (discriminant < 0) {
            return null;
        }

        float time = (verticalVelocity + Mathf.Sqrt(discriminant)) / gravity;
        if (time <= 0) {
            return null;
        }

        Vector3 groundVelocity = rigidBody.velocity;
        groundVelocity.y = 0;

        BallPositionInfo info = new BallPositionInfo();
        info.position = position + groundVelocity * time;
        info.position.y = height;
        info.timeToReach = time;
        info.horizontalDisplacement = groundVelocity.magnitude * time;
        return info;
    }
}
