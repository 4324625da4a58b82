// Stand-in for the FingerGestures input package: the singleton that the gesture recognisers sit on.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection { Right = 1, Left = 2, Up = 4, Down = 8 }

    public static FingerGestures Instance { get; private set; }

    static FingerGestures()
    {
        Engine.Resetting += () => Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }
}

public enum GestureRecognitionState { Ended }

public abstract class Gesture
{
    public GestureRecognitionState State { get; internal set; }
}

public class TapGesture : Gesture
{
}

public class SwipeGesture : Gesture
{
    public FingerGestures.SwipeDirection Direction { get; internal set; }
}
