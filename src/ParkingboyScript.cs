using UnityEngine;

/// <summary>
/// The parking boy at the hotel; his arrow and BoxCollider are switched on once the car is parked.
/// </summary>
public class ParkingboyScript : MonoBehaviour {

	public GameObject arrow;
}
