using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class StageMovement : MonoBehaviour {
    public float movedSpeed = 0.05f;
    /// <summary>
    /// Set once, in Awake. At 1600 px wide it is 2, doubling the step to 0.1
    /// per physics tick at full input.
    /// </summary>
    private float speedScale;

    void Awake()
    {
        speedScale = Screen.width / 800f;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        MoveHorizontal();
    }
    
    void MoveHorizontal()
    {
        float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");

        var pos = this.transform.position;
        pos.x += horizontal * movedSpeed * speedScale;
        this.transform.position = pos;
    }
}
