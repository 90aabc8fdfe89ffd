/*
 * On the first launch, seeds default preference values and, on Android, copies three bundled byte
 * files from streaming assets into persistent storage. The three copy coroutines run side by side
 * and finish in later frames. isFirst is written as 1 in the same frame, before the copies
 * complete.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class firstRun : MonoBehaviour
{
    public int isFirst;

    void Start()
    {
        // When the key is absent, the field's inspector value is the default, so that value
        // decides whether a fresh install counts as a first run.
        isFirst = PlayerPrefs.GetInt("isFirst", isFirst);
        if(isFirst == 0)
        {
            StartCoroutine("PlayerData");
            StartCoroutine("GemData");
            StartCoroutine("Data");
            // Each of these keys starts at 0 for the rest of the game to read.
            PlayerPrefs.SetInt("isFirst", 1);
            PlayerPrefs.SetInt("UnlockLevel5", 0);
            PlayerPrefs.SetInt("UnlockLevel10", 0);
            PlayerPrefs.SetInt("DailyUsedAd", 0);
            PlayerPrefs.SetInt("tutorial", 0);
            PlayerPrefs.SetInt("Ball1Ad", 0);
            PlayerPrefs.SetInt("Ball2Ad", 0);
            PlayerPrefs.SetInt("Ball3Ad", 0);
            PlayerPrefs.SetInt("Ball4Ad", 0);
            PlayerPrefs.SetInt("PlayerIndex", 0);
        }
    }

    IEnumerator PlayerData()
    {
        // On Android, streaming assets sit inside the compressed package and cannot be read with
        // file APIs, so they are fetched with WWW and written out. On other platforms nothing is
        // copied.
        if (Application.platform == RuntimePlatform.Android)
        {
            string API = Path.Combine(Application.streamingAssetsPath, "player.bytes");
            var reader = new WWW(API);
            yield return reader;
            // The yield above already waits for the download, so isDone is true here and the loop
            // ends at once.
            while (!reader.isDone) { }
            // The file keeps the same name under the persistent data path, and WriteAllBytes
            // overwrites any earlier copy.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/player.bytes", reader.bytes);
            reader.Dispose();
        } 
    }

    /// <summary>
    /// Does the same copy as PlayerData, for Gemdata.bytes.
    /// </summary>
    IEnumerator GemData()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string API = Path.Combine(Application.streamingAssetsPath, "Gemdata.bytes");
            var reader = new WWW(API);
            yield return reader;
            while (!reader.isDone) { }
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/Gemdata.bytes", reader.bytes);
            reader.Dispose();
        }
    }
    /// <summary>
    /// Does the same copy as PlayerData, for data.bytes.
    /// </summary>
    IEnumerator Data()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string API = Path.Combine(Application.streamingAssetsPath, "data.bytes");
            var reader = new WWW(API);
            yield return reader;
            while (!reader.isDone) { }
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/data.bytes", reader.bytes);
            reader.Dispose();
        }
    }

    void Update()
    {
        
    }
}
