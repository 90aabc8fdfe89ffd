/*
 * Loads the "Main" scene asynchronously as soon as this starts, and moves the slider with the load
 * progress until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    float t = 0.75f;

    public Slider slider;

    void Start()
    {
        StartCoroutine(LoadAsynchronously());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(t);
    }

    IEnumerator LoadAsynchronously()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("Main");

        while (!operation.isDone)
        {
            // Unity's progress stops at 0.9 until the scene activates, so dividing by 0.9 fills
            // the bar: progress 0.45 shows 0.5.
            float progess = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progess;
            yield return null;
        }
    }
}
