/*
 * Runs the parking finish. While the bus stays in this trigger, an image fills over about one
 * second; ActivateParking then snaps the buses to this spot, freezes them, swaps to the parking
 * camera and, 1.5 seconds later, walks a passenger out. When the static PassengerCount reaches 1,
 * Update shows the game complete screen once.
 */
using UnityEngine;

public class FinalPositionScript : MonoBehaviour 
{
	bool isInParkingPosition = false;
	bool isReadyTostartParking = false;

	public UnityEngine.UI.Image parkingImage;
	public GameObject MainCamera,ParkingCamera;
	public GameObject[] Buses;

	bool isPassengerIsInTheBus=false;
	public GameObject Characters;// set false on start
	void Start () {
		
		GameObject Cars = GameObject.Find ("Cars");
		// Needs Buses to hold at least four slots and Cars to have at least four children; slot i
		// is overwritten with child i.
		for (int i = 0; i < 4; i++) {
			Buses [i] = Cars.transform.GetChild (i).gameObject;
		}
		// Static values outlive a scene load, so the count is reset each time this scene starts.
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	void Update () 
	{
		// fillAmount grows by frame time, so staying one second in the zone takes it to 1;
		// OnTriggerExit resets it when the bus leaves.
		if (isInParkingPosition && (parkingImage.fillAmount < 1 && isReadyTostartParking==false)) {
			parkingImage.fillAmount += Time.deltaTime;
		} 
		else if (isInParkingPosition && isReadyTostartParking == false) {
			ActivateParking ();
		}
		if (PassengerCount == 1 && isPassengerIsInTheBus == false) {
			DriveBusAgain ();
		}
	}
	void DriveBusAgain(){
		isPassengerIsInTheBus = true;
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();

	}	
	void ActivateParking(){
		parkingImage.fillAmount = 0;
		// Set first so that Update does not call this again on the next frame.
		isReadyTostartParking = true;
		foreach (GameObject bus in Buses) {
			// Each bus keeps its own height but takes this spot's x, z and rotation.
			bus.transform.position = new Vector3(transform.position.x,bus.transform.position.y,transform.position.z);
			bus.transform.rotation = transform.rotation;
			bus.GetComponent<Rigidbody> ().isKinematic = true;
		}
		MainCamera.SetActive (false);
		ParkingCamera.SetActive (true);
		transform.Find ("arrow").gameObject.SetActive (false);
		transform.GetChild(0).gameObject.SetActive(false);
		Invoke ("DoorOpenButtonClicked",1.5f);
	}
	public void DoorOpenButtonClicked(){
		Characters.SetActive (true);
		GameObject ParentOfmale= transform.Find ("Characters").gameObject;
		ParentOfmale.transform.GetChild (0).GetComponent<SWS.splineMove> ().enabled = true;
		ParentOfmale.transform.GetChild (0).GetComponent<Animator>().SetBool("walk",true);
	}
	public static int PassengerCount=0;
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("Player")) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals ("Player")) {
			isInParkingPosition = false;

			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive (false);

		}
	}
}
