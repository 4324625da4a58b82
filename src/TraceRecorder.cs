using UnityEngine;

/// <summary>
/// Logs the object's position at most once per recordInterval, while auto recording is on or a
/// record key is held.
/// </summary>
public class TraceRecorder : MonoBehaviour {
    public float recordInterval = 0.5f;
    public float[] recordRangeZ;
    public bool autoStartRecord;
    public KeyCode[] recordKeys;
    
    private float timer;

    public TraceRecorder()
    {
    }
    
    void Awake()
    {
        // Starts disabled, so nothing is logged until something enables the component.
        this.enabled = false;
    }

    // Use this for initialization
    void Start () {
        timer = 0;
    }
	
	// Update is called once per frame
	void Update () {
		if(timer >= recordInterval)
        {
            // The Z filter applies only with exactly two values, read as an inclusive [min, max].
            if(recordRangeZ.Length == 2)
            {
                if(gameObject.transform.position.z < recordRangeZ[0] || gameObject.transform.position.z > recordRangeZ[1])
                {
                    // Out of range leaves the timer full, so logging resumes on the first frame
                    // back in range.
                    return;
                }
            }

            bool record = false;
            foreach (var key in recordKeys)
            {
                if (Input.GetKey(key))
                {
                    record = true;
                    break;
                }
            }

            if (this.autoStartRecord || record)
            {
                timer = 0;
                Debug.Log("TracePosition:" + gameObject.transform.position);
            }
        }
        else
        {
            timer += Time.deltaTime;
        }
	}
}
