/*
 * Plays the playButtonAnim clip on the attached Animation every two seconds without end, with the
 * first play two seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class buttonAnimator : MonoBehaviour
{
    void Start()
    {
        playAnim();
    }
    public IEnumerator PlayButtonAnim()
    {
        yield return new WaitForSeconds(1.0f);
        while (true)
        {
            yield return new WaitForSeconds(1f);
            GetComponent<Animation>().Play("playButtonAnim");
            yield return new WaitForSeconds(1f);
        }
    }

    public void playAnim()
    {
        // The coroutine is started by name, so StopCoroutine with the same string can end it.
        StartCoroutine("PlayButtonAnim");
    }
}
