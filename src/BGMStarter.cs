/*
 * Starts a background track through AudioManager when its object starts, either at once or after a
 * delay, using the clip and volume set on the component.
 */
using UnityEngine;

public class BGMStarter : MonoBehaviour {
    public AudioClip bgmClip;
    public float delay = 0;
    public float volume = 1.0f;
	// Use this for initialization
	void Start () {
        StartBGMWithAudioManager();
	}

    private void StartBGMWithAudioManager(AudioClip audioClip = null)
    {
        // A non-null argument replaces the stored clip; with no argument and no assigned clip,
        // nothing plays.
        if (audioClip != null)
        {
            bgmClip = audioClip;
        }

        if (bgmClip == null)
        {
            return;
        }

        if (delay > 0)
        {
            // A positive delay defers the call through DelayInvoke.
            this.DelayInvoke(delay, () =>
            {
                AudioManager.PlayBGM(bgmClip, volume);
            });

        }
        else
        {
            AudioManager.PlayBGM(bgmClip, volume);
        }
    }
}
