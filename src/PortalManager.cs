/*
 * Moves any collider tagged Player that enters this trigger to the other portal's position plus
 * the X, Y, Z offset, and plays the portal sound first.
 */
using UnityEngine;

public class PortalManager : MonoBehaviour
{
    public GameObject otherPortal;
    private Vector3 pos;
    public float X;
    public float Y;
    public float Z;

    void Start()
    {
        // The destination is read once at start, so moving the other portal later does not change
        // where players land.
        pos = otherPortal.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            FindObjectOfType<AudioManager>().Play("Portal");
            other.gameObject.transform.position = new Vector3(pos.x + X, pos.y + Y, pos.z + Z);
        }
    }
}
