using DG.Tweening;
using UnityEngine;

public class StageTappedAnim : MonoBehaviour {
    private MeshRenderer colorRenderer;

    void Awake()
    {
        this.colorRenderer = this.GetComponentInChildren<MeshRenderer>();
    }

    public void StartAnimWithColor(Color color)
    {
        // Starts at the platform's colour, then fades to transparent while scaling to one over
        // half a second, then removes itself.
        this.colorRenderer.material.color = color;

        color.a = 0;
        this.colorRenderer.material.DOColor(color,0.5f);
        this.transform.DOScale(Vector3.one, 0.5f)
            .onComplete = () => {
            Destroy(this.colorRenderer.material);
            Destroy(this.gameObject);
        };
    }
}
