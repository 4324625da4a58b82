/*
 * Loads a scene asynchronously while spinning an indicator image, and holds activation until
 * loading reaches 0.9 and a set delay has passed. StartLoadScene sets up the operation and enables
 * the component. Update then reports progress through onSceneLoading, raises onSceneLoaded once it
 * lets the scene activate, and disables itself. The component stays disabled until a load is
 * started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AnimationSceneLoader : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait once loading reaches 0.9 before activation; 0 activates on the first such
    /// frame.
    /// </summary>
    public float openSceneAfterDone;

    private Image indicator;

    private AsyncOperation loadingProc;

    private string sceneName;

    private float openSceneTimer = 0f;

    public delegate void OnSceneLoaded (AnimationSceneLoader loader, string sceneName);

    public delegate void OnSceneLoading (AnimationSceneLoader loader, string sceneName, float progress);

    public event OnSceneLoaded onSceneLoaded;

    public event OnSceneLoading onSceneLoading;

    void Awake()
    {
        // Needs a child named Indicator that has an Image component.
        indicator = transform.Find("Indicator").GetComponent<Image>();
        indicator.gameObject.SetActive(false);
        enabled = false;
    }

    public void StartLoadScene(string sceneName)
    {
        this.sceneName = sceneName;
        loadingProc = SceneManager.LoadSceneAsync(sceneName);
        loadingProc.allowSceneActivation = false;
        indicator.gameObject.SetActive(true);

        openSceneTimer = 0f;

        enabled = true;
    }

    void Update()
    {
        if (loadingProc != null)
        {
            indicator.transform.Rotate(Vector3.forward * -10f);
            // While allowSceneActivation is false, Unity holds progress at 0.9, so this threshold
            // means the data is loaded and only activation remains.
            if (loadingProc.progress >= 0.9f)
            {
                openSceneTimer += Time.deltaTime;
                if (openSceneTimer >= openSceneAfterDone)
                {
                    loadingProc.allowSceneActivation = true;
                    loadingProc = null;

                    if (onSceneLoaded != null)
                    {
                        onSceneLoaded(this, sceneName);
                    }

                    enabled = false;
                }
            }
            else
            {
                if (onSceneLoading != null)
                {
                    onSceneLoading(this, sceneName, loadingProc.progress);
                }
            }
        }
        else
        {
            enabled = false;
            indicator.gameObject.SetActive(false);
        }
    }
}
