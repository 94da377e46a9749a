// Stand-in for the car-camera asset's camera: nothing is drawn; toggling it turns its camera object on or
// off and tells whoever listens.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public delegate void CameraToggled(bool state);
    public CameraToggled onCameraToggled;

    public void ToggleCamera(bool state)
    {
        gameObject.SetActive(state);
        onCameraToggled?.Invoke(state);
    }
}
