using UnityEngine;

public class StageTappedAudioEffect : MonoBehaviour {
    public AudioClip clip;
    public float volume = 1;

    void OnBallTapped(Collision ballCollision)
    {
        // Plays the hit clip at this platform's volume on each landing.
        AudioManager.PlayEffect(clip, volume);
    }
}
