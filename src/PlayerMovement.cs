/*
 * Drives the player's motion each physics step once it first lands on Ground. Touch drags or the A
 * and D keys set a sideways speed, and a tap, an up or right swipe, or Space makes it jump. The
 * body advances forward at the combined speed plus the level's extra forward speed. Position eases
 * toward a running target point clamped between the Left and Right walls, while height is left to
 * physics. A footstep marker follows the player while it is grounded and is released on each jump,
 * and Distance accumulates the forward travel.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Vector3 originSpeed = Vector3.zero;
    /// <summary>
    /// Sum of the base, extra and input-driven speeds; Move reads x for sideways travel and z for
    /// forward travel.
    /// </summary>
    public Vector3 horizontalForwardSpeed { get { return originSpeed + additionSpeed + horizontalSpeed; } }
    public Vector3 additionSpeed = Vector3.zero;

    public GameObject footstepPrefab;

    public Vector3 jumpForce = Vector3.up * 500f;

    Rigidbody rb;

    Vector2 touched;
    bool firstTouched;
    bool moved;

    Vector3 horizontalSpeed = Vector3.zero;
    float HorizontalSpeedScale = 640f;

    /// <summary>
    /// Unsmoothed point the player is steered toward. It carries sideways and forward travel
    /// between steps, so the easing does not lose distance.
    /// </summary>
    Vector3 targetHorizontalForwardPos;
    TargetFollow footstep;
    Transform wallLeft, wallRight;
    /// <summary>
    /// jumping blocks repeat jumps until the next Ground contact; ready turns on at the first
    /// Ground contact and gates FixedUpdate and taps.
    /// </summary>
    bool jumping;
    bool ready;

    public float Distance { get; private set; }

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Use this for initialization
	void Start () {
        footstep = Instantiate(footstepPrefab).GetComponent<TargetFollow>();

        // Taps come through the FingerGestures tap recognizer; OnTap jumps only once the player is
        // ready.
        FingerGestures.Instance.GetComponent<TapRecognizer>().OnGesture += OnTap;

        targetHorizontalForwardPos = transform.position;

        // Requires a scene object named Wall with children Left and Right; Move uses their x
        // positions as the sideways limits.
        Transform wall = GameObject.Find("Wall").transform;
        wallLeft = wall.Find("Left");
        wallRight = wall.Find("Right");

        Distance = 0f;
	}

    void OnDestroy()
    {
        if (FingerGestures.Instance != null)
        {
            FingerGestures.Instance.GetComponent<SwipeRecognizer>().OnGesture -= OnSwipe;
            FingerGestures.Instance.GetComponent<TapRecognizer>().OnGesture -= OnTap;
        }
    }

    void StartFootstep()
    {
        // Snaps the marker under the player before following, so it does not slide in from its old
        // spot.
        footstep.transform.position = transform.position;
        footstep.StartFollow(transform);
    }

    void StopFootstep()
    {
        footstep.StopFollow();
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so all speeds below scale per
        // physics step.
        if (ready)
        {
            // 조정
            MoveHorizontal();

            // 점프
            if (Input.GetKey(KeyCode.Space))
            {
                Jump();
            }

            Move();
        }
    }

    private void OnSwipe(SwipeGesture gesture)
    {
        if (gesture.Direction == FingerGestures.SwipeDirection.Up || gesture.Direction == FingerGestures.SwipeDirection.Right)
        {
            if (gesture.State == GestureRecognitionState.Ended)
            {
                firstTouched = false;
                // Clearing firstTouched makes the next touch sample a fresh reference point, so
                // the swipe's travel is not read as a drag.
                Jump();
            }
        }
    }

    private void OnTap(TapGesture gesture)
    {
        if (gesture.State == GestureRecognitionState.Ended && ready)
        {
            Jump();
        }
    }

    void MoveHorizontal()
    {
        if (Input.touchCount > 0)
        {
            // Get the first touch point on the screen
            Touch t0 = Input.GetTouch(0);

            // if this is the first touch made on this frame or we haven't made a reference touch yet
            // then set the starting position of the reference touch and mark it as being the first touch
            if (t0.phase == TouchPhase.Began || !firstTouched)
            {
                touched = t0.position;
                firstTouched = true;
                moved = false;
            }
            // otherwise we can just calculate the delta since the last touch
            else if (t0.phase == TouchPhase.Moved)
            {
                moved = true;

                Vector2 newtouched = t0.position;                

                Vector2 deltaTouch = newtouched - touched;
                touched = newtouched;

                // Converts the drag into a speed relative to screen width: a 54 pixel move on a
                // 1080 pixel wide screen, with equal touch and step times, gives 54 × 640 / 1080 =
                // 32.
                horizontalSpeed.x = (deltaTouch.x / t0.deltaTime * Time.deltaTime) * HorizontalSpeedScale / Screen.width;
            }
            else // 뗄 때
            {                
                // Stationary, ended or cancelled touches stop sideways motion.
                horizontalSpeed.x = 0f;

                // 터지를 해도 무브먼트는 초기화되지않음.
                if (t0.phase == TouchPhase.Ended && false == moved)
                {
                    moved = false;
                }
            }
        }
        else if(Input.GetKey(KeyCode.A))
        {
            // Keys give a fixed speed: with a 0.02 second step, 0.02 × 640 = 12.8, which Move
            // turns into 12.8 × 0.02 = 0.256 units per step.
            horizontalSpeed.x = -1f * Time.deltaTime * HorizontalSpeedScale;
        }
        else if(Input.GetKey(KeyCode.D))
        {
            horizontalSpeed.x = 1f * Time.deltaTime * HorizontalSpeedScale;
        }
        else
        {
            horizontalSpeed.x = 0f;
        }                       
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("Ground"))
        {
            if (false == ready)
            {
                ready = true;
                // Only the first Ground contact marks the player ready and notifies the
                // controller.
                GameController.Instance.SetPlayerReady();
            }

            jumping = false;

            StartFootstep();
        }
    }

    void Jump()
    {
        // Ignores jumps until a Ground contact clears the flag, so holding Space does not stack
        // forces.
        if (jumping)
            return;

        StopFootstep();

        jumping = true;

        rb.AddForce(jumpForce);
    }

    void Move()
    {               
        Vector3 targetPos = targetHorizontalForwardPos;

        // 좌우 이동
        targetPos.x += horizontalForwardSpeed.x * Time.deltaTime;

        // 벽 넘어가지 못 하게
        float blockRadius = transform.localScale.x / 2f;        
        // Clamps using half the x scale as a radius: with scale 1 and the left wall at -3, x
        // cannot go below -2.5.
        if (targetPos.x - blockRadius < wallLeft.position.x)
        {
            targetPos.x = wallLeft.position.x + blockRadius;
        }
        else if (targetPos.x + blockRadius > wallRight.position.x)
        {
            targetPos.x = wallRight.position.x - blockRadius;
        }

        // 임시 높이
        float targetYPosition = transform.position.y;

        // 전후 이동
        float moveZDistance = (horizontalForwardSpeed.z + Level.currentLevel.playerSpeedAddictionZ) * Time.deltaTime;
        targetPos.z += moveZDistance;

        // 따라가기
        targetHorizontalForwardPos = targetPos;

        // Eases toward the target by deltaTime × 5 of the gap each step (0.1 at a 0.02 second
        // step), so the player trails the target slightly.
        targetPos = Vector3.Lerp(transform.position, targetHorizontalForwardPos, Time.deltaTime * 5f);
        // Keeps the physics-driven height, so gravity and jump force alone control y.
        targetPos.y = targetYPosition;
        transform.position = targetPos;

        // Distance counts the target's forward travel, not the smoothed position.
        Distance += moveZDistance;
    }

    
}
