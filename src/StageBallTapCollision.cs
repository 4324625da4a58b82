using UnityEngine;

public class StageBallTapCollision : MonoBehaviour {
    void OnCollisionEnter(Collision other)
    {
        // Anything with a Rigidbody among its parents counts as the ball.
        var ballRB = other.collider.GetComponentInParent<Rigidbody>();
        if (ballRB != null)
        {
            // Reaches OnBallTapped on this object and all of its children.
            this.BroadcastMessage("OnBallTapped", other);
        }
    }
}
