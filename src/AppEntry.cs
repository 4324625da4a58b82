/*
 * Runs a loading screen. On Start it begins loading the game scene asynchronously with activation
 * held back, and it instantiates every preload prefab. Each frame it moves a child slider toward
 * the load progress. Real progress is shown until it reaches 0.9; after that the shown value is
 * advanced by time until it reaches 1, when scene activation is allowed and the component disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AppEntry : MonoBehaviour {
    public GameObject[] preloads;
    public string GameSceneName = "MainGame";
    private AsyncOperation prog;
    private Slider progressSlider;
    private float loaded = 0;

    void Awake()
    {
        // Awake runs before Start, so the slider is found and zeroed before any progress is
        // reported; with no Slider child this line throws.
        progressSlider = GetComponentInChildren<Slider>();
        progressSlider.value = 0;
    }

    // Use this for initialization
    void Start () {
        LoadMainGameScene();
        LoadPreloadPrefabs();
	}

    void LoadMainGameScene()
    {
        prog = SceneManager.LoadSceneAsync(GameSceneName);
        // With activation off, Unity holds the load at progress 0.9, which is why Update changes
        // behaviour at that threshold.
        prog.allowSceneActivation = false;
    }

    // Update is called once per frame
    void Update () {
        if (prog != null)
        {
            if (prog.progress < 0.9f)
            {
                loaded = prog.progress;
            }
            else
            {
                if (loaded < 1)
                {
                    // Grows by 0.3 per second, so going from 0.9 to past 1 takes about a third of
                    // a second.
                    loaded += 0.1f * Time.deltaTime * 3;
                }
                else
                {
                    prog.allowSceneActivation = true;
                    // Disabling stops further Update calls, so activation is requested only once.
                    this.enabled = false;
                    
                }
            }
            SetProgress();
        }
	}


    private void LoadPreloadPrefabs()
    {
        foreach (GameObject go in preloads)
        {
            GameObject.Instantiate(go);
        }
    }


    private void SetProgress()
    {
        if (progressSlider != null)
        {
            // Closes 60% of the remaining gap each frame; for example, a value of 0.5 moving
            // toward 0.9 becomes 0.74.
            progressSlider.value = Mathf.Lerp(progressSlider.value, loaded, 0.6f);
        }
    }
    
}
