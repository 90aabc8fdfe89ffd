/*
 * Fades a black overlay image out when the scene starts and back in before it loads a named scene,
 * reading the alpha from the curve at time t.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class fader : MonoBehaviour
{
    public Image image;
    public AnimationCurve curve;

    void Start()
    {
        StartCoroutine(FadeIn());
    }

    public void FadeTo(string scene)
    {
        StartCoroutine(FadeOut(scene));
    }



    IEnumerator FadeIn()
    {
        // t runs from 1 down to 0 over about a second, so the curve maps elapsed fraction to alpha
        // in both directions.
        float t = 1f;

        while (t > 0f)
        {
            t -= Time.deltaTime;
            float s = curve.Evaluate(t);
            image.color = new Color(0f, 0f, 0f, s);
            // Yielding 0 resumes on the next frame, so the alpha steps once per frame.
            yield return 0;
        }
    }

    IEnumerator FadeOut(string scene)
    {
        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime;
            float s = curve.Evaluate(t);
            image.color = new Color(0f, 0f, 0f, s);
            yield return 0;
        }

        // The load happens only after t passes 1, about a second after FadeTo is called.
        SceneManager.LoadScene(scene);
    }
}
