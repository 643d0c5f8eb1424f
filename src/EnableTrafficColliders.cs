using UnityEngine;

public class EnableTrafficColliders : MonoBehaviour {

	// Use this for initialization
	public BoxCollider[] trafficCars;
	void Start () {
		// Traffic box colliders turn on one second after start. The method is called by name.
		Invoke ("EnableBoxCollidersOfTrafficCars", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void EnableBoxCollidersOfTrafficCars(){
		foreach(BoxCollider bc in trafficCars){
			bc.enabled = true;
		}
	}
}
