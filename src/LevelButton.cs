using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public GameObject confirmPanel;
    public int level;

    public void ShowConfirmPanel()
    {
        // The panel reads its level when it is enabled, so the level is set first.
        confirmPanel.GetComponent<ConfirmPanel>().level = level;
        confirmPanel.SetActive(true);
    }
}
