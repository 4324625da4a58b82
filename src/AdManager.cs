/*
 * Keeps one AdManager alive across scene loads as the GameObject whose components are the ad
 * networks; a later copy destroys itself in Awake. A no-ad flag persisted in PlayerPrefs lets
 * callers suppress ads.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance { get; private set; }

    void Awake ()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad (base.gameObject);
        }
        else
        {
            Destroy (base.gameObject);
        }
    }

    void OnDestroy ()
    {
        // Only the registered instance clears the reference, so a destroyed duplicate cannot null
        // out the live one.
        if (Instance == this) {
            Instance = null;
        }
    }

    public static T GetAdComponent<T> () where T : MonoBehaviour
    {
        var instance = Instance;
        if (instance != null)
        {
            return instance.GetComponent<T> ();
        }
        return null;
    }

    public static bool IsNoAdVersion {
        get {
            return PlayerPrefs.GetInt ("IsNoAdVersion", 0) != 0;
        }
        set {
            PlayerPrefs.SetInt ("IsNoAdVersion", value ? 1 : 0);
        }
    }
}
