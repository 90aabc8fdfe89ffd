using UnityEngine;

public class backToLevelSelect : MonoBehaviour
{
    fader Fader;
    public string sceneToLoad;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a fader in the scene at Start, or BackToLevelSelect fails.
        Fader = FindObjectOfType<fader>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BackToLevelSelect()
    {
        Fader.FadeTo(sceneToLoad);
    }
}
