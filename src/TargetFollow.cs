using UnityEngine;

/// <summary>
/// Keeps this object at a fixed offset from the target, eased toward it each frame in the loop
/// chosen by updateType.
/// </summary>
public class TargetFollow : MonoBehaviour
{
	public Transform target;
	public UpdateType updateType;
	private Vector3 offset;
	public bool autoStartFollow;
	public float targetSmooth = 30;
	public float smoothing = 30f;
	public float smoothingSpeed = 0.3f;
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;

	void Awake()
	{
		// Starts disabled so none of the update loops move anything until StartFollow has captured
		// an offset.
		enabled = false;
		if(autoStartFollow && target!= null)
		{
			StartFollow();
		}
	}

	public void StartFollow(Transform target = null)
	{
		if(target != null)
		{
			this.target = target;
		}
		if(this.target == null)
		{
			throw new UnityException("No Target To Follow");
		}
		// The offset is taken once, here, so the starting distance between this object and the
		// target is what gets kept.
		offset = transform.position - this.target.position;
		enabled = true;
	}

	public void StopFollow()
	{
		enabled = false;
	}

	void FixedUpdate()
	{
		if(updateType == UpdateType.FixedUpdate)
		{
			Follow ();
		}
	}

    void Update()
    {
		if(updateType == UpdateType.Update)
		{
			Follow ();
		}
    }


	void LateUpdate()
	{
		if(updateType == UpdateType.LateUpdate)
		{
			Follow ();
		}
	}

	void Follow()
	{
		if(target == null || (!followX && !followY && !followZ))
		{
			return;
		}

		// Eases smoothing toward targetSmooth rather than jumping to it.
		smoothing = Mathf.Lerp(smoothing, targetSmooth, Time.deltaTime * smoothingSpeed);
		Vector3 targetCamPos = target.transform.position + offset;
		if(!followX)
		{
			targetCamPos.x = transform.position.x;
		}
		if(!followY)
		{
			targetCamPos.y = transform.position.y;
		}
		if(!followZ)
		{
			targetCamPos.z = transform.position.z;
		}
		// With smoothing 30 at 60 fps the factor is 0.5, so half the remaining gap closes per
		// frame. At 1 or more it snaps.
		transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
