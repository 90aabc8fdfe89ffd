/*
 * Each time the object is enabled, it shows 3, 2 and 1 one second apart and then raises the static
 * onCountdownFinished event for any subscribers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class countdowntext : MonoBehaviour
{
    public TextMeshProUGUI countdown;

    public delegate void countdownfinished();
    public static event countdownfinished onCountdownFinished;

    private void OnEnable()
    {
        countdown.text = "3";
        StartCoroutine("Countdown");
    }

    IEnumerator Countdown()
    {
        int count = 3;
        for (int i = 0; i < count; i++)
        {
            // On passes i = 0, 1 and 2, this shows 3, 2 and 1.
            countdown.text = (count - i).ToString();
            yield return new WaitForSeconds(1f);
        }
        // The null check skips the call when nobody has subscribed.
        if (onCountdownFinished != null)
        {
            onCountdownFinished();
        }

    }


}
