using UnityEngine;

public class flytoMeter : MonoBehaviour
{
    public GameObject meter;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("meter"))
        {
            // Runs once per trigger entry, so it moves only a small step toward the meter.
            transform.position = Vector3.Lerp(transform.position, meter.transform.position, 1.5f * Time.deltaTime);
        }
        
    }
}
