using UnityEngine;

/// <summary>
/// A speed-limit zone: its trigger box sets the limit for the player's car.
/// </summary>
public class SpeedLimit : MonoBehaviour
{
    public static string TAG = "SpeedLimit";

    public float speedLimit = 50;
}
