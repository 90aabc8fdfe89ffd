using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    public GameObject tapButton;
    public bool canmove;
    public Text countText;

    /// <summary>
    /// The last chance after game over: counts down once a second, and at zero the run is over
    /// and the fader takes the player back to the level select. A revive stops it by name.
    /// </summary>
    IEnumerator CountText1()
    {
        for (int count = 5; count > 0; count--)
        {
            countText.text = count.ToString();
            yield return new WaitForSeconds(1f);
        }
        countText.text = "0";
        FindObjectOfType<fader>().FadeTo("LevelSelect");
    }
}
