/*
 * Single persistent music player. Awake keeps the first instance across scene loads and gives each
 * Sound1 its own AudioSource, with its clip and loop setting. Start plays "Theme" when the stored
 * setting is on, and Play and Pause look sounds up by name.
 */
using UnityEngine;
using UnityEngine.UI;



public class MusicManager : MonoBehaviour
{
    public Image MusicOff;
    public Sound1[] sounds;

    public static MusicManager instance;

    

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        else if (instance != this)
        {
            Destroy(gameObject);
            // The return skips adding AudioSources to the duplicate that is about to be destroyed.
            return;
        }

        foreach (Sound1 s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
        }
    }

    void Start()
    {


        // 0, which is also the value when the key is unset, means music on, so the theme plays and
        // the off icon is hidden.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            Play("Theme");
            MusicOff.enabled = false;
        }
    }

    public void Play(string name)
    {
        // Array.Find returns the first sound with a matching name, or null; an unknown name is
        // logged and ignored.
        Sound1 s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.Log("Music: " + name + " not found!");
            return;
        }
        s.source.Play();
    }

    public void Pause(string name)
    {
        Sound1 s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.Log("Music: " + name + " not found!");
            return;
        }
        s.source.Pause();
    }
}
