/*
 * Holds the single persistent pause state. It freezes and restores game time through
 * Time.timeScale and raises onPaused or onResumed only when the state actually changes.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public static Game Instance { get; private set; }

    public bool Paused { get; private set; }
    public delegate void OnPaused();
    public delegate void OnResumed();
    public event OnPaused onPaused;
    public event OnResumed onResumed;

    public void PauseGame()
    {
        if (!Paused)
        {
            Paused = true;
            // A time scale of 0 stops time-scaled movement; unscaled time keeps running.
            Time.timeScale = 0;
            if (onPaused != null)
            {
                onPaused();
            }
        }
    }

    public void ResumeGame()
    {
        if (Paused)
        {
            Paused = false;
            Time.timeScale = 1;
            if (onResumed != null)
            {
                onResumed();
            }
        }
    }




    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Passing the component keeps its game object across scene loads.
            DontDestroyOnLoad(this);
        }
        else
        {
            // Only the duplicate component is removed; its game object stays.
            Destroy(this);
            Debug.Log("New Instance Of PlayerAssetsCenter Was Destroyed");
        }
    }

    void Start()
    {
        // Paused starts false, so this has an effect only if PauseGame ran before Start.
        ResumeGame();
    }

}
