/*
 * Overlay that stores a callback when shown, hides on the Home button and then runs the callback;
 * the other two click handlers do nothing.
 */
using UnityEngine;

public class SkyBallzPanel : MonoBehaviour {
    public System.Action panelCloseAction;

    public void ShowPanel(System.Action panelCloseAction)
    {
        this.panelCloseAction = panelCloseAction;
        gameObject.SetActive(true);
    }
    public void OnClickHome()
    {
        ClosePanel();
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
        if (panelCloseAction != null)
        {
            panelCloseAction.Invoke();
        }
    }

    public void onClickBallz()
    {
    }

    public void OnClickSky()
    {
    }

}
