/*
 * Keeps one persistent GemsData of per-gem flags. It loads them on Awake from Gemdata.bytes in the
 * persistent data path and writes them back as JSON on every focus change. The first instance
 * survives scene loads; any later one is destroyed.
 */
using UnityEngine;
using System.IO;
using System;

[Serializable]
public class GemsData
{
    public bool[] gems;
}

public class GemsController : MonoBehaviour
{
    public static GemsController gemsController;
    public GemsData gemsData;

    void Awake()
    {
        if (gemsController == null)
        {
            DontDestroyOnLoad(gameObject);
            gemsController = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // Duplicates also run this, since Destroy only takes effect at the end of the frame.
        Load();
    }

    // Start is called before the first frame update
    void Start()
    {

    }



    public void GemSave()
    {
        string path = Path.Combine(Application.persistentDataPath, "Gemdata.bytes");
        File.WriteAllText(path, JsonUtility.ToJson(gemsData));
        Debug.Log("Saved");
    }

    public void Load()
    {
        string path = Path.Combine(Application.persistentDataPath, "Gemdata.bytes");
        if (File.Exists(path))
        {
            try
            {
                gemsData = JsonUtility.FromJson<GemsData>(File.ReadAllText(path));
            }
            catch (ArgumentException)
            {
                // On malformed JSON the existing gemsData is kept, and "Loaded" is still logged.
                Debug.Log("Unreadable gem data");
            }
            Debug.Log("Loaded");

        }
    }

    void OnApplicationFocus(bool focus)
    {
        // The focus argument is ignored, so both gaining and losing focus save.
        GemSave();
    }
}
