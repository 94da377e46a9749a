/*
 * Reports which blinker is on by reading GameUI's two toggles, so the car's blinker state follows
 * the on-screen switches.
 */
using UnityEngine;

public class BlinkerController : MonoBehaviour
{
    public enum Blinker
    {
        none,
        LEFT,
        RIGHT
    }

    /// <summary>Taken from the blinker toggles on GameUI.</summary>
    public Blinker activeBlinker
    {
        get
        {
            // Left wins when both toggles are on.
            if (GameUI.Instance.leftBlinker.isOn) return Blinker.LEFT;
            if (GameUI.Instance.rightBlinker.isOn) return Blinker.RIGHT;
            return Blinker.none;
        }
    }
}
