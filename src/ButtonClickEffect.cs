/*
 * Plays a sound effect through AudioManager each time the Button on the same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonClickEffect : MonoBehaviour {
    public AudioClip effectClip;
    public float volume = 1.0f;
    private UnityAction onClick;
	// Use this for initialization
    void Awake()
    {
        // The delegate is built once and stored so that the same instance can be removed in
        // OnDestroy.
        onClick = new UnityAction(
            () => { AudioManager.PlayEffect(effectClip, volume); }
            
            );
    }

	void Start () {
        var b = GetComponent<Button>();
        // Without a Button component, the effect is never attached.
        if (b != null)
        {
            b.onClick.AddListener(onClick);
        }
    }

    void OnDestroy()
    {
        var b = GetComponent<Button>();
        if (b != null)
        {
            b.onClick.RemoveListener(onClick);
        }
    }
}
