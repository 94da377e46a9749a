using UnityEngine;

public class Screenshot : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Runs once when this object starts; the fixed file name replaces any earlier capture.
        Application.CaptureScreenshot("Screenshot.png");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
