/*
 * Loads the configured scene in the chosen mode when LoadScene is invoked. Subclasses can override
 * LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickOnLoadScene : MonoBehaviour
{
    public string scene;

    public LoadSceneMode mode;

    public virtual void LoadScene()
    {
        SceneManager.LoadScene(scene, mode);
    }
}
