using UnityEngine;

public class flytoMeter : MonoBehaviour
{
    public GameObject meter;
    bool fly;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("meter"))
        {
            fly = true;
        }
        
    }

    void Update()
    {
        // Once the meter is touched, it moves a step toward the meter each frame.
        if (fly)
        {
            transform.position = Vector3.Lerp(transform.position, meter.transform.position, 1.5f * Time.deltaTime);
        }
    }
}
