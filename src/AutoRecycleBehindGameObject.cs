/*
 * Each frame, deactivates this object once it falls behind theObject by more than behindDistance
 * on any axis whose flag is set. Only z is on by default.
 */
using UnityEngine;

public class AutoRecycleBehindGameObject : MonoBehaviour 
{
	public enum BehindDirection
	{
		X,
		Y,
		Z
	}

	public bool x;
	public bool y;
	public Transform theObject;
	public bool z = true;
	public Vector3 behindDistance = Vector3.zero;

	void Update () 
	{
		if(theObject != null)
		{
			bool shouldRecycle = false;
			// Example: with z on, theObject at z 10 and behindDistance.z 5, this object is
			// recycled once its z drops below 5.
			shouldRecycle = shouldRecycle || ((x) && (transform.position.x < theObject.position.x - behindDistance.x));
			shouldRecycle = shouldRecycle || ((y) && (transform.position.y < theObject.position.y - behindDistance.y));
			shouldRecycle = shouldRecycle || ((z) && (transform.position.z < theObject.position.z - behindDistance.z));

			if(shouldRecycle)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
