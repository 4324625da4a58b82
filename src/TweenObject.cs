using UnityEngine;

/// <summary>
/// Eases toward end and stops once a frame's step gets small.
/// </summary>
public class TweenObject : MonoBehaviour {
    public Vector3 start = Vector3.zero;
    public Vector3 end = Vector3.zero;
    public float speed = 1;
    public float stopDistance = 0.1f;
    public bool autoDestroy = true;

    private bool inTween = false;

	public TweenObject()
	{

	}

    public void StartTween(Vector3 start, Vector3 end)
    {
        this.start = start;
        this.end = end;
        this.StartTween();
    }

    public void StartTween()
    {
        this.gameObject.SetActive(true);
        this.transform.position = start;
        inTween = true;
    }

    public void StopTween()
    {
        inTween = false;
    }


	// Update is called once per frame
	void Update () {
		if(inTween)
        {
            var curPos = this.transform.position;
            // Moves a fraction of the remaining gap each frame. At speed 1 and 60 fps that is
            // about 1/60 of it.
            var tempPos = Vector3.LerpUnclamped(curPos, end, Time.deltaTime * speed);
            // Stops short of end, once the remaining gap is under roughly stopDistance /
            // (deltaTime·speed).
            if (Vector3.Distance(curPos, tempPos) < stopDistance)
            {
                inTween = false;
                if(autoDestroy)
                {
                    Destroy(this.transform.gameObject);
                }
                return;
            }
            this.transform.position = tempPos;
        }	
	}
}
