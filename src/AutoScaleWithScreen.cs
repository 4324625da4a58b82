/*
 * At start, sets the sibling CanvasScaler to match height when the screen is at least as wide as
 * the reference aspect, and to match width when it is narrower.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoScaleWithScreen : MonoBehaviour {

    public float standard_width = 1920;
    public float standard_height = 1080;
    
	void Start () {

        float device_width = 0f;
        float device_height = 0f;
        float mWidthOrHeight = 0f;
        device_width = Screen.width;
        device_height = Screen.height;

        float standardScale = standard_width / standard_height;
        float currentScale = device_width / device_height;

        if (currentScale < standardScale)
        {
            // Example: the reference 1920/1080 is about 1.78 and a 1080x1920 screen is 0.5625, so
            // the ratio is about 3.16 and matching switches to width.
            mWidthOrHeight = standardScale / currentScale;
        }

        CanvasScaler scaler = transform.GetComponent<CanvasScaler>();
        if (mWidthOrHeight == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
	}
	
	void Update () {
	
	}
}
