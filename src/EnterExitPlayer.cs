/*
 * Lets the character on foot enter a vehicle. Each frame a forward ray from a raised point looks
 * for a collider tagged "Player" and shows the enter button only while one is in reach. Once the
 * button has been pressed, the character is handed to that vehicle's EnterExitVehicle.GetIn.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnterExitPlayer : MonoBehaviour
{

	public float maxRayDistance = 2f;
	public float rayHeight = 1f;
	private bool vehicleReachable = false;
	/// <summary>
	/// Set by the button and cleared only after a successful GetIn, so a press made while nothing
	/// is in reach stays pending until a vehicle is hit.
	/// </summary>
	private bool enterClicked = false;

	// Use this for initialization
	void Start()
	{
		GameUI.Instance.btnEnterVehicle.onClick.AddListener(() => {
			OnEnterVehicleClicked();
		});
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 fwd = transform.TransformDirection(Vector3.forward);

		// The ray starts rayHeight above the pivot (1 unit by default) and reaches maxRayDistance
		// (2 by default), the same ray that OnDrawGizmos draws.
		bool hit = Physics.Raycast(new Vector3(transform.position.x, 
			transform.position.y + rayHeight, transform.position.z), fwd, out RaycastHit hitInfo, maxRayDistance);
		if (hit)
		{
			if(hitInfo.collider.tag == "Player")
			{
				vehicleReachable = true;

				if(enterClicked)
				{
					EnterExitVehicle exitVehicle = hitInfo.transform.GetComponentInParent<EnterExitVehicle>();
					if(exitVehicle != null)
					{
						exitVehicle.GetIn(this);
						enterClicked = false;
					} else {
						Debug.LogWarning("No EnterExit system found on RCC_Vehicle");
						// Returning here skips the button update below, so the button keeps its
						// previous visibility for this frame.
						return;
					}

				}
			} else
			{
				vehicleReachable = false;
			}
		} else
		{
			vehicleReachable = false;
		}

		GameUI.Instance.btnEnterVehicle.gameObject.SetActive(vehicleReachable);
	}

	public void OnEnterVehicleClicked()
	{
		enterClicked = true;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), transform.forward * maxRayDistance);
	}
}
