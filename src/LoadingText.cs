/*
 * Cycles the label through "Loading" followed by zero to three dots, one step per second, for as
 * long as the coroutine runs; a caller must start it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour
{
    public Text load;

    public IEnumerator LoadText()
    {
        while(true)
        {
            if(load.text == "Loading")
            {
                load.text = "Loading.";
            }

            else if(load.text == "Loading.")
            {
                load.text = "Loading..";
            }

            else if(load.text == "Loading..")
            {
                load.text = "Loading...";
            }

            else if(load.text == "Loading...")
            {
                // Text matching none of the four strings is left unchanged, so the cycle only
                // advances from one of these values.
                load.text = "Loading";
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
