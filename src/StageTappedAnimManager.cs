using UnityEngine;

public class StageTappedAnimManager : MonoBehaviour {
    public GameObject animPrefab;

    void OnBallTapped(Collision ballCollision)
    {
        // Copies the platform's current colour into a new child effect.
        Color c = this.GetComponentInChildren<ColorRenderer>().Color;

        var anim = Instantiate(animPrefab, this.transform).GetComponent<StageTappedAnim>();
        anim.StartAnimWithColor(c);
    }
}
