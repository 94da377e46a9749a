/*
 * Grades how the car drives through an intersection, outside free-ride mode. Entering a trigger
 * tagged "Direction" records the entry gate and the attached Instruction. Leaving it records the
 * exit gate and works out the turn from the difference between the gates. That turn is checked
 * against the instruction and against the blinker latched while the car was inside. Each trigger
 * that is passed is then disabled and counted in GameController.
 */
using UnityEngine;

public class InstructionDetect : MonoBehaviour
{

    public const bool DEBUG = false;
    /// <summary>
    /// Holds the blinker latched while the car is inside the current trigger; FORWARD means no
    /// blinker has been seen yet.
    /// </summary>
    public Intersection.Direction usedBlinker = Intersection.Direction.FORWARD;

    private Intersection.Gate enter;
    private Intersection.Gate exit;
    private Vector3 enterGatePosition;
    private Vector3 exitGatePosition;
    private Instruction instruction;
    /// <summary>
    /// True between a recorded entry and its exit; it stops a second entry from overwriting the
    /// first gate.
    /// </summary>
    private bool enterDone;

    void Awake()
    {

        if (PlayerSelection.Instance.gameMode == PlayerSelection.GameMode.FREE_RIDE)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        // Latches the first left or right blinker seen after entry. Once the value is not FORWARD
        // it stays fixed, even if the blinker changes, until the exit resets it.
        if (usedBlinker == Intersection.Direction.FORWARD && enterDone)
        {
            usedBlinker = GetActiveBlinker();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Direction")
        {
            if (enterDone)
            {
                return;
            }

            instruction = other.GetComponent<Instruction>();

            enterGatePosition = other.ClosestPointOnBounds(transform.position);
            enter = (Intersection.Gate)Intersection.CalculateGateIndex(other, enterGatePosition);

            enterDone = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Direction")
        {
            exitGatePosition = other.ClosestPointOnBounds(transform.position);
            exit = (Intersection.Gate)Intersection.CalculateGateIndex(other, exitGatePosition);

            // Leaving through the entry gate does not count as a pass: the state resets and the
            // trigger stays active for another try.
            if (exit == enter)
            {
                usedBlinker = Intersection.Direction.FORWARD;
                enterDone = false;
                return;
            }

            // The gate difference is wrapped into 0..3 and cast to Direction. For example,
            // entering at gate 3 and leaving at gate 1 gives -2, which Nfmod turns into 2.
            Intersection.Direction executed = (Intersection.Direction)Mathf.Abs(Nfmod((int)exit - (int)enter, 4));
            Log("enterGate: " + enter + ", exitGate: " + exit);
            Log("executed: " + executed);

            // checking if instruction executed
            if (instruction != null && !instruction.blinkersOnly)
            {

                Log("instruction: " + instruction.direction);
                // A mismatch fails the level and passes -250 to LevelFailed. A match pushes the
                // instruction score event instead.
                if (instruction.direction != executed)
                {
                    Log("wrong turn. expected: " + instruction.direction + ", executed: " + executed);
                    GameController.Instance.LevelFailed(Localizator.Instance().GetString(LANG.Key.NOT_FOLLOWING_INSTRUCTIONS) + "!",
                        -250);
                }
                else
                {
                    Score.Instance.events.Push(Score.Event.Create(Score.SCORE_INSTRUCTION, "+" + Score.SCORE_INSTRUCTION + " XP " +
                        Localizator.Instance().GetString(LANG.Key.FOLLOWING_INSTRUCTIONS) + "!"));
                }

                // Cleared after grading, so the same instruction is judged only once.
                instruction = null;
            }

            // checking used blinker
            if (executed != Intersection.Direction.FORWARD)
            {
                Log("blinker: " + usedBlinker);
                // The blinker is judged only for turns, so driving straight through earns or loses
                // nothing here. A turn made with no blinker latched counts as wrong.
                if (executed == usedBlinker)
                {
                    Score.Instance.events.Push(Score.Event.Create(Score.SCORE_BLINKER, "+" + Score.SCORE_BLINKER + " XP " 
                        + Localizator.Instance().GetString(LANG.Key.BLINKER_USAGE) + "!"));
                    Log("blinker ok.");
                }
                else
                {
                    Score.Instance.events.Push(Score.Event.Create(-Score.SCORE_BLINKER, "-" + Score.SCORE_BLINKER + " XP " 
                        + Localizator.Instance().GetString(LANG.Key.WRONG_BLINKER_USAGE) + "!"));
                    Log("blinker NOK.");
                }
            }

            other.gameObject.SetActive(false); // so the direction can't be triggered again
            GameController.Instance.directionPassedCount += 1;

            // Resets the state so the next trigger starts with no blinker latched and accepts a
            // new entry.
            usedBlinker = Intersection.Direction.FORWARD;
            enterDone = false;
        }
    }

    /// <summary>
    /// Maps the car's blinker state to the Direction type used in grading; any state other than
    /// LEFT or RIGHT reads as FORWARD.
    /// </summary>
    public Intersection.Direction GetActiveBlinker()
    {
        if (Player.Instance.blinkers.activeBlinker == BlinkerController.Blinker.LEFT)
        {
            return Intersection.Direction.LEFT;
        }
        if (Player.Instance.blinkers.activeBlinker == BlinkerController.Blinker.RIGHT)
        {
            return Intersection.Direction.RIGHT;
        }

        return Intersection.Direction.FORWARD;
    }

    /// <summary>
    /// A floored modulo that lands in [0, b) for positive b, unlike C# %, which keeps the sign of
    /// a. For example, Nfmod(-1, 4) = -1 - 4 * (-1) = 3.
    /// </summary>
    private float Nfmod(float a, float b)
    {
        return a - b * Mathf.Floor(a / b);
    }

    /// <summary>
    /// Prints only when DEBUG is true, and since DEBUG is a const false it prints nothing.
    /// </summary>
    private void Log(string message) {
        if (DEBUG)
        {
            Debug.Log(message);
        }
    }
}
