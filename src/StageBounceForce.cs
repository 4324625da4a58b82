using UnityEngine;

public class StageBounceForce : MonoBehaviour {
    public Vector3 groundForce = Vector3.up * 200;

    void OnBallTapped(Collision ballCollision)
    {
        var ballRB = ballCollision.collider.GetComponentInParent<Rigidbody>();

        // Only reached when a Rigidbody was found before the broadcast.
        ballRB.AddForce(groundForce);
    }
}
