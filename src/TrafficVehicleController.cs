/*
 * Moves a traffic car forward at a fixed km/h each frame unless a pedestrian is detected.
 */
using UnityEngine;

public class TrafficVehicleController : MonoBehaviour
{
    /// <summary>km/h</summary>
    public float speed = 30;
    [HideInInspector]
    public bool pedestrianDetected;

    void Update()
    {
        if (!pedestrianDetected)
        {
            // Dividing km/h by 3.6 gives m/s, so 30 km/h moves the car about 8.33 m per second.
            transform.position += transform.forward * (speed / 3.6f * Time.deltaTime);
        }
    }
}
