/*
 * Makes this object trail the Player at a fixed offset, easing in with SmoothDamp over about
 * SmoothTime seconds.
 */
using UnityEngine;

public class TheMover : MonoBehaviour
{
    public GameObject Player;
    public Vector3 offset;
    public float SmoothTime;
    /// <summary>
    /// Holds SmoothDamp's current speed between frames, because it is passed by ref and updated on
    /// each call.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        Vector3 targetPosition = Player.transform.position + offset;
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, this.SmoothTime);
    }
}
