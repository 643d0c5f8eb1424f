using UnityEngine;

/// <summary>
/// The passenger who walks out of Characters counts itself in when it reaches the bus.
/// </summary>
public class PassengerScript : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.tag.Equals ("Player")) {
			FinalPositionScript.PassengerCount++;
		}
	}
}
