using UnityEngine;
using UnityEngine.SceneManagement;

public class contentMover : MonoBehaviour
{
    MainData mainData;
    public GameObject content;
    public float y;
    // Start is called before the first frame update
    void Start()
    {
        mainData = FindObjectOfType<MainData>();
        // Shifts the content down by the saved y amount once when the scene starts.
        y = mainData.GetSave.y;
        content.transform.position = content.transform.position-new Vector3(0, y, 0);
    }
}
