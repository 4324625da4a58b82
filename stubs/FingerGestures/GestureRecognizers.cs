// Stand-in for the FingerGestures input package: taps and swipes recognised from the engine's touches.
using System;
using UnityEngine;

/// <summary>
/// Only the first touch counts: ending within TapRadius of its start gives a tap, farther gives a
/// swipe along the larger axis, ties going horizontal; a move of (50, 50) swipes Right.
/// </summary>
public abstract class GestureRecognizerTS<T> : MonoBehaviour where T : Gesture
{
    internal const float TapRadius = 40f;

    public event Action<T> OnGesture;

    Vector2? start;

    // One touch: its start is kept from Began (or its first frame) to Ended.
    protected void Update()
    {
        if (Input.touchCount == 0)
        {
            start = null;
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began || start == null)
        {
            start = touch.position;
        }
        if (touch.phase == TouchPhase.Ended)
        {
            T gesture = Recognise(start.Value, touch.position);
            start = null;
            if (gesture != null)
            {
                gesture.State = GestureRecognitionState.Ended;
                if (OnGesture != null)
                {
                    OnGesture(gesture);
                }
            }
        }
    }

    internal abstract T Recognise(Vector2 start, Vector2 end);

    internal static float Distance(Vector2 a, Vector2 b)
    {
        float dx = b.x - a.x;
        float dy = b.y - a.y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }
}

public class TapRecognizer : GestureRecognizerTS<TapGesture>
{
    internal override TapGesture Recognise(Vector2 start, Vector2 end)
    {
        return Distance(start, end) <= TapRadius ? new TapGesture() : null;
    }
}

public class SwipeRecognizer : GestureRecognizerTS<SwipeGesture>
{
    internal override SwipeGesture Recognise(Vector2 start, Vector2 end)
    {
        if (Distance(start, end) <= TapRadius)
        {
            return null;
        }
        Vector2 moved = end - start;
        FingerGestures.SwipeDirection direction;
        if (Math.Abs(moved.x) >= Math.Abs(moved.y))
        {
            direction = moved.x > 0 ? FingerGestures.SwipeDirection.Right : FingerGestures.SwipeDirection.Left;
        }
        else
        {
            direction = moved.y > 0 ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down;
        }
        return new SwipeGesture { Direction = direction };
    }
}
