using UnityEngine;

// A score zone of the stage: a shot whose ball enters its trigger scores its runs.
public class ScoreZone : MonoBehaviour {
    public int runs;
    public bool pastBoundary;

    private void OnTriggerEnter(Collider col) {
        Ball ball = col.GetComponent<Ball>();
        if(ball == null || !ball.IsHit || ball.IsDead) {
            return;
        }
        if(pastBoundary) {
            ball.HasCrossedBoundary = true;
        }
        ball.SetScore(runs);
    }
}
