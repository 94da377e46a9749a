using UnityEngine;

/// <summary>Free ride's gas can, shown for the player on foot once he gets out of the car.</summary>
public class GasCanController : MonoBehaviour
{
    public static GasCanController Instance;
    public GameObject gasCan;

    void Awake()
    {
        Instance = this;
    }

    public void OnExitCar()
    {
        gasCan.SetActive(true);
    }
}
