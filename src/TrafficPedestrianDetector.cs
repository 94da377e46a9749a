/*
 * Tracks how many pedestrian-tagged colliders overlap this trigger and flags the parent
 * TrafficVehicleController while any remain.
 */
using UnityEngine;

public class TrafficPedestrianDetector : MonoBehaviour {

	private int pedestrianCount;

	void OnTriggerEnter (Collider other ){
		if (other.tag == "pedestrian") {
			pedestrianCount++;
			GetComponentInParent<TrafficVehicleController> ().pedestrianDetected = true;
	
		}
	}
	void OnTriggerExit (Collider other ){
		if (other.tag == "pedestrian") {
			pedestrianCount--;
			// Stays true until the last overlapping pedestrian exits.
			GetComponentInParent<TrafficVehicleController> ().pedestrianDetected = pedestrianCount > 0;
	
		}
	}



}
