/*
 * Holds named sounds, each given its own AudioSource in Awake, and plays or pauses them by name;
 * theme music goes through MusicManager. The "Sound" key acts as the toggle: 0 means on, and only
 * then does ButtonSound play, while 1 means off and shows the SoundOff image.
 */
using UnityEngine.Audio;
using System;
using UnityEngine.UI;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound1[] sounds;

    public Image SoundOff;

    bool UpdateCalled = true;

    MusicManager musicManager;



    void Awake()
    {
        musicManager = FindObjectOfType<MusicManager>();
        foreach (Sound1 s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
        }

        // SoundOff may be unassigned in some scenes, so it is null-checked here.
        if (PlayerPrefs.GetInt("Sound") == 0 && SoundOff !=null)
        {

            SoundOff.enabled = false;
        }

    }







    void Update()
    {

    }

    /// <summary>
    /// When the setting switches back to on, the button click plays just before the key becomes 0.
    /// </summary>
    public void Sound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            SoundOff.enabled = true;
        }

        else
        {
            Play("buttonSound");
            SoundOff.enabled = false;

            PlayerPrefs.SetInt("Sound", 0);
        }

    }

    public void Play(string name)
    {
        // Array.Find returns null when no entry has the name, so this logs and returns without
        // playing.
        Sound1 s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.Log("Sound: " + name + " not found!");
            return;
        }
        s.source.Play();
    }

    public void Pause(string name)
    {
        Sound1 s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.Log("Sound: " + name + " not found!");
            return;
        }
        s.source.Pause();

    }

    public void ButtonSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Play("buttonSound");

        }
    }

    public void PauseTheme()
    {
        musicManager.Pause("Theme");
    }
    public void PlayTheme()
    {
        musicManager.Play("Theme");
    }
}
