// Stand-in for the FingerGestures input package: taps and swipes recognised from the engine's touches.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class GestureRecognizerTS<T> : MonoBehaviour where T : Gesture
{
    internal const float TapRadius = 40f;

    public event Action<T> OnGesture;

    Dictionary<int, Vector2> starts;

    protected void Update()
    {
        if (starts == null)
        {
            starts = new Dictionary<int, Vector2>();
        }
        var present = new HashSet<int>();
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            int finger = touch.fingerId;
            present.Add(finger);
            if (touch.phase == TouchPhase.Began || !starts.ContainsKey(finger))
            {
                starts[finger] = touch.phase == TouchPhase.Began ? touch.position : touch.position - touch.deltaPosition;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                Vector2 start = starts[finger];
                starts.Remove(finger);
                T gesture = Recognise(start, touch.position);
                if (gesture != null)
                {
                    gesture.State = GestureRecognitionState.Ended;
                    if (OnGesture != null)
                    {
                        OnGesture(gesture);
                    }
                }
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                starts.Remove(finger);
            }
        }
        foreach (int finger in new List<int>(starts.Keys))
        {
            if (!present.Contains(finger))
            {
                starts.Remove(finger);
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
