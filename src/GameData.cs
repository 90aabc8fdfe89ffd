using UnityEngine;
using System.IO;
using System;

/// <summary>
/// Per-level progress, read from "player.bytes".
/// </summary>
public class GameData : MonoBehaviour
{
    public SaveData saveData;

    void Awake()
    {
        Load();
    }

    void Load()
    {
        string path = Path.Combine(Application.persistentDataPath, "player.bytes");
        if (File.Exists(path))
        {
            try
            {
                // If there is no file, or its JSON can't be parsed, saveData keeps its inspector
                // value.
                saveData = JsonUtility.FromJson<SaveData>(File.ReadAllText(path));
            }
            catch (ArgumentException)
            {
                Debug.Log("Unreadable level data");
            }
            Debug.Log("Loaded");
        }
    }
}
