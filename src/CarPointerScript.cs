/*
 * Keeps a marker over the chosen bus: Start picks the child of "Cars" at SelectedBus minus 1
 * (default bus 1 is child 0, bus 3 is child 2), and each frame the marker copies that bus's x, z
 * and yaw while keeping its own height and tilt.
 */
using UnityEngine;

public class CarPointerScript : MonoBehaviour {

	GameObject CarsParent,SelectedCar;
	void Start () {
		CarsParent = GameObject.Find ("Cars");
		int selectedBus = PlayerPrefs.GetInt ("SelectedBus", 1);
		SelectedCar = CarsParent.transform.GetChild (selectedBus - 1).gameObject;

	}
	void Update () {
		transform.position = new Vector3 (SelectedCar.transform.position.x, transform.position.y,SelectedCar.transform.position.z);
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, SelectedCar.transform.eulerAngles.y, 90);
	}
}
