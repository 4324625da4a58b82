using UnityEngine;

public class ChangeStageColor : MonoBehaviour {
    // Use this for initialization
    void Start () {
		RandomColor();
    }

    void OnBallTapped(Collision ballCollision)
    {
        this.RandomColor();
    }

    /// <summary>
    /// Picks one colour and applies it to every ColorRenderer below this object, at start and on
    /// every hit.
    /// </summary>
    void RandomColor()
    {
        var rendomColor = new Color(this.RandomRange(0f, 1f), this.RandomRange(0f, 1f), this.RandomRange(0f, 1f));
        foreach (var colorRenderer in this.GetComponentsInChildren<ColorRenderer>())
        {
            colorRenderer.RenderColor(rendomColor);            
        }
    }
}
