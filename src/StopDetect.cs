using UnityEngine;

public class StopDetect : MonoBehaviour
{
	public static string TAG_STOP = "stop";

	private bool shouldStop = false;
	private Collider stopCollider;
	private Bounds stopBounds;

    void Start()
    {

        if (PlayerSelection.Instance.gameMode == PlayerSelection.GameMode.FREE_RIDE)
        {
            Destroy(this);
        }
    }

    void Update()
	{
		// check if the player is stopping. the script checks for a 1f tolerance
		if (shouldStop && Player.Instance.rcc.speed < 1f)
		{
			// Rewarded once per stop. Clearing shouldStop keeps OnTriggerExit from also
			// penalising.
			Score.Instance.events.Push(Score.Event.Create(Score.SCORE_STOP, "+" + Score.SCORE_STOP + " XP " 
				+ Localizator.Instance().GetString(LANG.Key.STOP_ON_SIGN) + "!"));
			shouldStop = false;

			// disable collider until the car is out of its box, kept here as a disabled collider has none; it is enabled again below
			if (stopCollider)
			{
				stopBounds = stopCollider.bounds;
				stopCollider.enabled = false;
			}
		}
		else if (stopCollider && !stopCollider.enabled && !stopBounds.Intersects(GetComponentInChildren<Collider>().bounds))
		{
			// Re-enabled only after the car's first child collider leaves the saved box, so the
			// same sign can't score again while the car is still inside it.
			stopCollider.enabled = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == TAG_STOP)
		{

			// Only entering from the sign's front side demands a stop. Entering from behind clears
			// the demand.
			if (IsFrontalEnter(other, other.ClosestPointOnBounds(transform.position)))
			{
				stopCollider = other;
				shouldStop = true;
			}
			else
			{
				shouldStop = false;
			}

		}

	}

	void OnTriggerExit(Collider other)
	{

		if (other.tag == TAG_STOP)
		{

			// speed transgress
			if (shouldStop)
			{
                // Leaving without stopping costs the same amount a stop earns.
                Log.i("stop sign violated");
                Score.Instance.events.Push(Score.Event.Create(-Score.SCORE_STOP, "-" + Score.SCORE_STOP + " XP " 
					+ Localizator.Instance().GetString(LANG.Key.NOT_STOPPING_ON_SIGN) + "!"));
			}

			shouldStop = false;

		}

	}


	/// <summary>
	/// Determines whether the given position is in front of the given collider 
	/// relative to the collider's local coordinates system
	/// Returns true if is in front and false if is behind
	/// </summary>
	/// <param name="collider">Collider to use for the calculation</param>
	/// <param name="position">Some position to check in global coordinates</param>
	public static bool IsFrontalEnter(Collider collider, Vector3 position)
	{
		Vector3 localPos = collider.transform.InverseTransformPoint(position);

		// z equal to 0 counts as the front.
		return localPos.z >= 0;
	}

}
