/*
 * Keeps one copy of this object alive across scene loads, and Music toggles it on and off while
 * recording the state in the Sound preference.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    private static Sound instance;
    public static Sound Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        // A second copy that arrives with a newly loaded scene destroys itself, so the first copy
        // stays the instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void Music()
    {
        // A stored 0, which is also what a missing key reads as, means the object is on, so the
        // toggle deactivates it and writes 1.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            this.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            this.gameObject.SetActive(true);
        }
    }
}
