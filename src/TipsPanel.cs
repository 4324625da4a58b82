/*
 * Tips overlay created from a prefab under a canvas. Once active, any key press or touch hides it,
 * runs the optional close callback and destroys it, so each instance is used once.
 */
using UnityEngine;

public class TipsPanel : MonoBehaviour {

    private System.Action closeCallback;

    private void Update()
    {
        // Checked every frame while active, so any key or touch closes the panel.
        if (Input.anyKeyDown || Input.touchCount > 0)
        {
            ClosePanel();
        }
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
        if (closeCallback != null)
        {
            closeCallback.Invoke();
        }
        Destroy(gameObject);
    }

    public void ShowPanel(System.Action closeCallback = null)
    {
        this.closeCallback = closeCallback;
        gameObject.SetActive(true);
    }

    public static TipsPanel GetPanel(GameObject tipsPanelPrefab, Canvas canvas)
    {
        // Creates a new instance on each call; callers then display it with ShowPanel.
        return Instantiate(tipsPanelPrefab, canvas.transform).GetComponent<TipsPanel>();
    }
}
