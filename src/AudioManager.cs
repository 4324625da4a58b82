/*
 * Keeps one persistent audio object whose first two AudioSource components play effects and
 * background music, and exposes static volume, toggle and playback calls over them. Music and
 * sound volumes are cached in static fields and read lazily from PlayerPrefs, with a negative
 * value meaning the cache is not loaded yet. Setting either volume writes it back, updates the
 * matching player and refreshes every SoundButton. Static members that touch Instance need an
 * AudioManager to have run Awake first.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public static AudioManager Instance { get; private set; }

    private AudioSource effectPlayer;

    private AudioSource bgmPlayer;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            // Component order matters: the first AudioSource becomes the effect player and the
            // second the music player, and an object with fewer than two throws here.
            var players = Instance.GetComponents<AudioSource>();

            Instance.effectPlayer = players[0];
            Instance.bgmPlayer = players[1];
            
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Any later copy, for example one from a reloaded scene, removes itself so Instance
            // keeps pointing at the first.
            Destroy(gameObject);
            Debug.Log("New Instance Of AudioManager Was Destroyed");
        }


    }


    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }


    /// <summary>
    /// A negative value makes the getter reread PlayerPrefs; the default read there is 0, so music
    /// counts as off until a volume has been stored.
    /// </summary>
    private static float cachedMusicVolume = -1;
    public static float MusicVolume
    {
        get
        {
            if (cachedMusicVolume < 0)
            {
                cachedMusicVolume = PlayerPrefs.GetFloat(PlayerSetting.GetPlayerSettingKey("MusicVoice"), 0);
            }
            return cachedMusicVolume;
        }

        set
        {
            cachedMusicVolume = value;

            Instance.bgmPlayer.volume = value;
            // Volume 0 stops the track instead of only muting it, and any positive volume plays
            // the assigned clip again if it is not playing.
            if (value <= 0)
            {
                Instance.bgmPlayer.Stop();
            }
            else
            {
                if (!Instance.bgmPlayer.isPlaying)
                {
                    Instance.bgmPlayer.Play();
                }
            }
            
            PlayerPrefs.SetFloat(PlayerSetting.GetPlayerSettingKey("MusicVoice"), value);

            SoundButton.UpdateManagedSoundButtons();
        }
    }


    private static float cachedSoundVolume = -1;
    public static float SoundVolume
    {
        get
        {
            if (cachedSoundVolume < 0)
            {
                cachedSoundVolume = PlayerPrefs.GetFloat(PlayerSetting.GetPlayerSettingKey("SoundVoice"), 0);
            }

            return cachedSoundVolume;
        }

        set
        {
            cachedSoundVolume = value;

            Instance.effectPlayer.volume = value;

            // Unlike music, raising the effect volume starts nothing; effects play only through
            // PlayEffect.
            if (value <= 0)
            {
                Instance.effectPlayer.Stop();
            }

            PlayerPrefs.SetFloat(PlayerSetting.GetPlayerSettingKey("SoundVoice"), value);


            SoundButton.UpdateManagedSoundButtons();
        }
    }

    public static bool IsSoundOn
    {
        get
        {
            return SoundVolume > 0;
        }
    }

    public static bool IsMusicOn
    {
        get
        {
            return MusicVolume > 0;
        }
    }

    public static void ToggleMusic()
    {
        // The toggle always stores exactly 0 or 1, so any partial volume is replaced.
        MusicVolume = (IsMusicOn) ? 0 : 1;
    }

    public static void ToogleSound()
    {
        SoundVolume = (IsSoundOn) ? 0 : 1;
    }


    public static void PlayEffect(AudioSource audioSource)
    {
        // A source with volume 0 is skipped; otherwise its own volume becomes the multiplier for
        // the shared effect volume.
        if (audioSource == null
            || audioSource.clip == null
            || audioSource.volume == 0)
        {
            return;
        }
        PlayEffect(audioSource.clip, audioSource.volume);
    }

    public static void PlayEffect(AudioClip effectClip, float volume = 1)
    {
        if (effectClip == null)
        {
            return;
        }


        float vol = SoundVolume;
        if (vol > 0)
        {
            try
            {
                // The player volume is forced to 1 so that the PlayOneShot scale alone sets
                // loudness; for example, SoundVolume 0.5 and volume 0.8 give 0.4.
                Instance.effectPlayer.volume = 1;
                Instance.effectPlayer.mute = false;
                Instance.effectPlayer.PlayOneShot(effectClip, vol * volume);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Name of the clip last started by PlayBGM; a repeated call with the same clip keeps the track
    /// playing instead of restarting it.
    /// </summary>
    private static string playingBGMName;
    public static void PlayBGM(AudioSource bgm)
    {
        if (bgm == null
            || bgm.clip == null
            || bgm.volume == 0)
        {
            return;
        }
        PlayBGM(bgm.clip, bgm.volume);
    }

    public static void PlayBGM(AudioClip bgm, float volume = 1)
    {
        // When music is off the call does nothing, and the clip is not remembered.
        if (IsMusicOn && bgm != null)
        {
            Instance.bgmPlayer.loop = true;
            Instance.bgmPlayer.mute = false;
            // Applied even when the same clip continues, so a repeated call re-levels the current
            // track; for example, MusicVolume 1 and volume 0.6 give 0.6.
            Instance.bgmPlayer.volume = MusicVolume * volume;
            if (string.IsNullOrEmpty(playingBGMName) || playingBGMName != bgm.name)
            {
                Instance.bgmPlayer.clip = bgm;
                playingBGMName = bgm.name;
                Instance.bgmPlayer.Play();
            }
        }
    }

    public static void MuteBGM()
    {
        // Muting keeps the track running silently, unlike StopBGM.
        Instance.bgmPlayer.mute = true;
    }

    public static void UnmuteBGM()
    {
        Instance.bgmPlayer.mute = false;
    }

    public static void StopBGM()
    {
        if (Instance.bgmPlayer.isPlaying)
        {
            Instance.bgmPlayer.Stop();
        }
    }


    public static void ResumeBGM()
    {
        // Plays again only a clip that was already assigned; with no clip it does nothing.
        if (!Instance.bgmPlayer.isPlaying && Instance.bgmPlayer.clip != null)
        {
            Instance.bgmPlayer.Play();
        }
    }

}
