using UnityEngine;

public class isGameWin : MonoBehaviour
{
    public bool gameWin;
}
