/*
 * Spins this object about its Y axis at 90 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class coin_rotator : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(0,90,0)*Time.deltaTime);
    }
}
