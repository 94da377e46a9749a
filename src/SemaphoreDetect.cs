/*
 * Penalises crossing on a red light, outside free-ride mode. When the car enters a trigger tagged
 * "Semaphore", the gate it crossed is found from the closest point on the trigger. The light's
 * state for that gate decides whether a penalty score event is pushed. Leaving the trigger re-arms
 * detection.
 */
using UnityEngine;


public class SemaphoreDetect : MonoBehaviour
{

    private Intersection.Gate enter;
    private Intersection.Gate exit;
    private Vector3 enterGatePosition;
    private Vector3 exitGatePosition;
    private SemaphoreController semaphoreController;
    /// <summary>
    /// Stops the car from being graded again while it is still inside the same trigger.
    /// </summary>
    private bool enterDone;

    void Awake()
    {

        if (PlayerSelection.Instance.gameMode == PlayerSelection.GameMode.FREE_RIDE)
        {
            Destroy(this);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Semaphore")
        {
            if (enterDone)
            {
                return;
            }

            // detect vehicle gate that crossed the semaphore entry collider
            enterGatePosition = other.ClosestPointOnBounds(transform.position);
            enter = (Intersection.Gate)Intersection.CalculateGateIndex(other, enterGatePosition);

            // check semaphore state
            semaphoreController = other.GetComponent<SemaphoreController>();
            // The controller is read from the trigger just entered, and IsRed uses it together
            // with the entry gate that was just computed.
            if (IsRed())
            {
                Score.Instance.events.Push(Score.Event.Create(-Score.SCORE_RED_CROSSING, "-" + Score.SCORE_RED_CROSSING + " XP " +
                    Localizator.Instance().GetString(LANG.Key.NOT_STOPPING_ON_RED) + "!"));
                Log.i("semaphore is red");
            }
            else
            {
                Log.i("semaphore OK");
            }

            enterDone = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Semaphore")
        {
            enterDone = false;
        }
    }

    /// <summary>
    /// Checks whether this direction has a red light
    /// </summary>
    /// <returns>True if RED</returns>
    private bool IsRed()
    {
        // A true entry in GATE means that gate may pass, so the result is its negation. For
        // example, entering at GATE2 while GATE[2] is false counts as red. Any other gate value
        // counts as not red.
        switch (enter)
        {
            case Intersection.Gate.GATE0: return !semaphoreController.GATE[0];
            case Intersection.Gate.GATE1: return !semaphoreController.GATE[1];
            case Intersection.Gate.GATE2: return !semaphoreController.GATE[2];
            case Intersection.Gate.GATE3: return !semaphoreController.GATE[3];
        }
        return false;
    }
}
