// Stand-in for the car-physics asset's vehicle controller: a plain vehicle with no physics. While the
// engine runs and it can be controlled, it moves forward at `speed`; the driver sets speed and steering.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>km/h</summary>
    public float speed;
    public float steerInput;
    public bool engineRunning = true;
    public bool canControl = true;

    public void StartEngine()
    {
        engineRunning = true;
    }

    void Update()
    {
        if (engineRunning && canControl)
        {
            transform.position = transform.position + transform.forward * (speed / 3.6f * Time.deltaTime);
        }
    }
}
