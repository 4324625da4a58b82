// Stand-in for the game engine's audio types (UnityEngine): nothing is heard; what would sound is logged.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Unity's AudioClip has no public constructor; clips come from assets or AudioClip.Create.
        /// </summary>
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        float m_Volume = 1f;

        [NonSerialized] bool playing;

        public AudioClip clip;

        public bool mute;

        public bool loop;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        // A started source keeps playing until Stop, as a looped one would.
        public bool isPlaying => playing;

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            if (!mute)
            {
                Debug.Log("Audio: play " + clip.name + " loop=" + (loop ? "true" : "false") + " volume=" + Format(m_Volume));
            }
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null || mute)
            {
                return;
            }
            Debug.Log("Audio: one-shot " + clip.name + " volume=" + Format(m_Volume * volumeScale));
        }

        static string Format(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
