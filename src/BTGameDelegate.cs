/*
 * Keeps one persistent launch delegate that counts app launches in GameInfo and offers overridable
 * hooks. OnGameWillLaunch runs during Awake. In Start, OnFirstLaunch runs only when the stored
 * count is 1, after the first launch time is recorded, and OnGameDidLaunched runs after it.
 */
using UnityEngine;

public class BTGameDelegate : MonoBehaviour
{
    public static BTGameDelegate Instance { get; private set; }

    public bool resetDataInEditorMode = true;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            // The count goes up before any hook runs, so on a fresh install it already reads 1
            // when Start checks it.
            GameInfo.LaunchTimes++;

            OnGameWillLaunch();

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        // Limits the hooks to the object that owns Instance.
        if (Instance == this)
        {
            if (GameInfo.LaunchTimes == 1)
            {
                GameInfo.FirstLaunchDateTime = System.DateTime.Now;
                OnFirstLaunch();
            }
            OnGameDidLaunched();
        }
    }

    protected virtual void OnFirstLaunch()
    {
        
    }

    protected virtual void OnGameDidLaunched()
    {
        
    }

    protected virtual void OnGameWillLaunch()
    {
        
    }
}
