using UnityEngine;
using UnityEngine.UI;

public class PlayerMenu : MonoBehaviour
{
    /// <summary>
    /// The ball shop's buy buttons; 6 to 9 are the balls that ads unlock.
    /// </summary>
    public GameObject[] BuyButtons;

    public Text gems;

    public void UpdateGems()
    {
        gems.text = " " + MainData.mainData.GetSave.gems;
    }
}
