using UnityEngine;

public class Anim_button : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The Animation component must contain a clip named "buttonanim".
        GetComponent<Animation>().Play("buttonanim");
    }
}
