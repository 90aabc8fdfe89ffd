using UnityEngine;
using UnityEngine.UI;

public class CoinsAndGems : MonoBehaviour
{
    MainData mainData;

    public Text CoinsText;
    public Text GemsText;

    // Start is called before the first frame update
    void Start()
    {
        mainData = FindObjectOfType<MainData>();
        LoadData();
    }

    /// <summary>
    /// The labels are filled once, on Start, from MainData. Later coin or gem changes in this scene
    /// aren't shown.
    /// </summary>
    void LoadData()
    {
        if (CoinsText != null)
        {
            CoinsText.text = " "+mainData.GetSave.totalCoins.ToString();
        }
        if (GemsText != null)
        {
            GemsText.text = " "+mainData.GetSave.gems.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
