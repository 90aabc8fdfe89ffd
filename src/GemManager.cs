/*
 * Shows this gem object only while its gemIndex flag in GemsController's gemsData is false, and
 * hides it when the flag is true.
 */
using UnityEngine;

public class GemManager : MonoBehaviour
{
    GemsController gemsController;
    public int gemIndex;

    // Start is called before the first frame update
    void Start()
    {
        gemsController = FindObjectOfType<GemsController>();
        LoadData();
    }

    void LoadData()
    {
        if (gemsController.gemsData.gems[gemIndex] == false)
        {
            gameObject.SetActive(true);
        }

        else
        {
            gameObject.SetActive(false);
        }
    }
}
