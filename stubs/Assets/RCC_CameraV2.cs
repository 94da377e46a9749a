// Stand-in for the car-camera asset's view switcher: ChangeCamera moves to the next of its views, back to
// the first (behind the car) past the last.
using UnityEngine;

public class RCC_CameraV2 : MonoBehaviour
{
    public int cameraSwitchCount;

    public void ChangeCamera()
    {
        if (++cameraSwitchCount >= 4) cameraSwitchCount = 0;
    }
}
