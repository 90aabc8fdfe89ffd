/*
 * Persistent holder of saveData, which keeps coins, gems, a float y and purchase flags. It is read
 * from data.bytes in the persistent data path on Awake and saved as JSON on every focus change.
 * Other scripts edit GetSave directly, so their changes reach the file only at the next save.
 */
using UnityEngine;
using System.IO;
using System;

[Serializable]
public class saveData
{
    public int totalCoins;
    public int gems;
    public float y;
    public bool[] PlayerPurchase;
}

public class MainData : MonoBehaviour
{
    public static MainData mainData;
    public saveData GetSave;

    void Awake()
    {
        if (mainData == null)
        {
            DontDestroyOnLoad(gameObject);
            mainData = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // Duplicates also load here before their deferred Destroy takes effect.
        Load();
    }

    // Start is called before the first frame update
    void Start()
    {

    }



    public void Save()
    {
        string path = Path.Combine(Application.persistentDataPath, "data.bytes");
        File.WriteAllText(path, JsonUtility.ToJson(GetSave));
        Debug.Log("Saved");
    }

    public void Load()
    {
        string path = Path.Combine(Application.persistentDataPath, "data.bytes");
        if (File.Exists(path))
        {
            try
            {
                GetSave = JsonUtility.FromJson<saveData>(File.ReadAllText(path));
            }
            catch (ArgumentException)
            {
                // An unreadable file leaves GetSave as it was before the load; a missing file
                // skips loading altogether.
                Debug.Log("Unreadable save data");
            }
            Debug.Log("Loaded");

        }
    }

    void OnApplicationFocus(bool focus)
    {
        Save();
    }
}
