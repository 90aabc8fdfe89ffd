using UnityEngine;

public class Cameramover : MonoBehaviour {
    public GameObject Player;    // object to track
    public Vector3 offset;       // offset from the target object

    public float SmoothTime;        // how closely should the camera follow the target
    private Vector3 velocity;


    void Start()
    {
        // These values overwrite the y and z set in the Inspector. Only the x offset keeps its
        // Inspector value.
        offset.y = 1.25f;
        offset.z = -1.95f;
    }

    private void Update()
    {
        Vector3 targetPosition = Player.transform.position + offset;
        // SmoothDamp takes about SmoothTime seconds to catch up. A value of 0 makes the camera
        // snap to the target.
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, SmoothTime);
    }
}
