/*
 * Makes a Button toggle sound effects or music through AudioManager and shows the button only when
 * its type matches the current state, so an On and Off pair swap visibility on each click. Every
 * SoundButton that has run Awake sits in a static list, which AudioManager's volume setters
 * refresh through UpdateManagedSoundButtons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    public enum SoundButtonType
    {
        SoundOn = 0,
        SoundOff = 1,
        MusicOn = 2,
        MusicOff = 3,
    }

    public SoundButtonType type;

    private static List<SoundButton> managedSoundButtons = new List<SoundButton>();

    public static void UpdateManagedSoundButtons()
    {
        foreach (var v in managedSoundButtons)
        {
            v.UpdateButton();
        }
    }

    void Awake()
    {
        // Added in Awake and removed only in OnDestroy, so buttons hidden by UpdateButton stay in
        // the list and can be shown again.
        managedSoundButtons.Add(this);

        // Needs a Button on the same object, otherwise this throws.
        GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.onClickSoundButton));
    }

    // Use this for initialization
    void Start()
    {
        UpdateButton();
    }

    void OnDestroy()
    {
        managedSoundButtons.Remove(this);
    }

    private void UpdateButton()
    {
        switch (type)
        {
            case SoundButtonType.SoundOff:
                // For example, with sound on, SoundOn buttons are active and SoundOff buttons
                // hidden; clicking the visible one flips both.
                gameObject.SetActive(!AudioManager.IsSoundOn);
                break;
            case SoundButtonType.SoundOn:
                gameObject.SetActive(AudioManager.IsSoundOn);
                break;
            case SoundButtonType.MusicOff:
                gameObject.SetActive(!AudioManager.IsMusicOn);
                break;
            case SoundButtonType.MusicOn:
                gameObject.SetActive(AudioManager.IsMusicOn);
                break;
            default:
                break;
        }
    }

    private void onClickSoundButton()
    {
        // Both sound types toggle the same setting; the type only decides visibility.
        if (type == SoundButtonType.SoundOff || type == SoundButtonType.SoundOn)
        {
            AudioManager.ToogleSound();
        }
        else
        {
            AudioManager.ToggleMusic();
        }
    }
}
