using UnityEngine;

public class TrafficPedestrianDetector : MonoBehaviour {

	void OnTriggerEnter (Collider other ){
		if (other.tag == "pedestrian") {
			// The vehicle controller may sit on this object or any parent.
			GetComponentInParent<TrafficVehicleController> ().pedestrianDetected = true;
	
		}
	}
	void OnTriggerExit (Collider other ){
		if (other.tag == "pedestrian") {
			GetComponentInParent<TrafficVehicleController> ().pedestrianDetected = false;
	
		}
	}



}
