using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class DancingBallMovement : MonoBehaviour {
    private Rigidbody rb;

	public DancingBallMovement()
	{

	}

    void Awake()
    {
        rb = this.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        // Steering pushes along X and Z equally, in the sign of the input.
        rb.AddForce(new Vector3(1, 0, 1) * horizontal);
    }
}
