/*
 * Loops a DOTween move between the position captured on enable and that position plus
 * endPositionOffset. A new leg starts after the previous one completes, and a duration of zero or
 * less keeps the object still.
 */
using UnityEngine;
using DG.Tweening;

public class Floater : MonoBehaviour {

    public Vector3 endPositionOffset;

    Vector3 startPosition;
    Vector3 endPosition;

    public float duration = 0;
    bool isReverse;
    bool animating;

	// Use this for initialization
	void Start () {
        startPosition = transform.position;

        endPosition = startPosition + endPositionOffset;
	}

    void OnEnable()
    {
        // Captures the start position again on every enable, so the loop restarts from wherever
        // the object is at that moment.
        Start();
    }
	
	// Update is called once per frame
	void Update () {
        if (!animating && duration > 0)
        {
            FloatObject();
        }
	}

    void FloatObject()
    {
        animating = true;
        transform.DOMove(isReverse ? startPosition : endPosition, duration).onComplete += () =>
        {
            isReverse = !isReverse;
            animating = false;
        };
    }
}
