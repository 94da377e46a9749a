/*
 * Cancels the blinkers once steering goes past a small threshold while a blinker is on: the left
 * blinker cancels at steer input of +0.02 or more, and the right one at -0.02 or less. Start needs
 * a car controller on the same object and a GameUI in the scene.
 */
using UnityEngine;

public class BlinkerAutoTurnOff : MonoBehaviour
{
    private RCC_CarControllerV3 rcc;
    private GameUI ui;

    private float steeringInput = 0;
    /// <summary>
    /// The same magnitude is used for both sides, with the sign flipped for the right blinker.
    /// </summary>
    private float rotationDeltaTreshold = 0.02f;

    void Start()
    {
        rcc = GetComponent<RCC_CarControllerV3>();
        ui = FindObjectOfType<GameUI>();
        // The listeners ignore the toggle value they receive, and the handlers read isOn again
        // instead.
        ui.leftBlinker.onValueChanged.AddListener((bool on) => { OnLeftBlinkerClicked(); });
        ui.rightBlinker.onValueChanged.AddListener((bool on) => { OnRightBlinkerClicked(); });
    }

    void Update()
    {
        // This check runs every frame while the blinker is on, so BlinkersOff fires on the first
        // frame the steer input crosses the threshold.
        if (ui.leftBlinker.isOn)
        {
            if (rcc.steerInput >= rotationDeltaTreshold)
            {
                ui.BlinkersOff();
            }

            steeringInput = rcc.transform.rotation.y;
        }

        if (ui.rightBlinker.isOn)
        {
            if (rcc.steerInput <= -rotationDeltaTreshold)
            {
                ui.BlinkersOff();
            }
            steeringInput = rcc.transform.rotation.y;
        }
    }

    void OnLeftBlinkerClicked()
    {
        if (ui.leftBlinker.isOn)
        {
            steeringInput = rcc.steerInput;
        }
    }

    void OnRightBlinkerClicked()
    {
        if (ui.rightBlinker.isOn)
        {
            steeringInput = rcc.steerInput;
        }
    }
}
