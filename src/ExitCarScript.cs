/*
 * Handles leaving the bus and the ending sequence. ExitCarClicked swaps driving for walking: the
 * camera follows the player, the four bus rigidbodies are frozen as kinematic, and the player is
 * placed at the exit point for SelectedBus. OkButtonclicked closes the challan dialog and, one
 * second later, offers a dance; the answer schedules Gamecomplete 18 or 2 seconds later, and a yes
 * also starts the dance after one second. These delayed calls are invoked by method name, so
 * renaming those methods stops them from running.
 */
using UnityEngine;

public class ExitCarScript : MonoBehaviour 
{
	public Transform playerPos1,playerPos2,playerPos3,playerPos4;
	public GameObject player;
	public GameObject joystick;
	public Rigidbody carKinematic1,carKinematic2,carKinematic3,carKinematic4;
	public GameObject playerCom;
	public GameObject exitCarButton;
	public GameObject PlayerAnimator;
	public RuntimeAnimatorController DancerAnimator;
	public GameObject FakePoliceMan;
	public GameObject MyJoystick;
	public AudioSource GPsound,Dancesound;
	public GameObject DanceDialog;
	public GameObject speedmeter;
	void Start () {
	}
	
	public void ExitCarClicked()
	{
		speedmeter.SetActive (false);
		print ("Exit Car button Clicked");

		player.SetActive (true);
		
		joystick.SetActive (true);
		exitCarButton.SetActive (false);
		
		FindObjectOfType<EVP.VehicleCameraController> ().target = playerCom.transform;
		FindObjectOfType<EVP.VehicleCameraController> ().smoothFollowSettings.followVelocity = false;
		FindObjectOfType<GameplayScript> ().HideGameButtons ();
		
		
		// Kinematic bodies ignore physics forces, so the buses cannot be pushed while the player
		// walks; CarKinematicFalse undoes this.
		carKinematic1.isKinematic = true;
		carKinematic2.isKinematic = true;
		carKinematic3.isKinematic = true;
		carKinematic4.isKinematic = true;
		
		// Only buses 1 to 4 have an exit point; any other value leaves the player where it was.
		int selectedBus=PlayerPrefs.GetInt ("SelectedBus",1);
		
		if (selectedBus == 1) {
			player.transform.position = playerPos1.position;
		} else if (selectedBus == 2) {
			player.transform.position = playerPos2.position;
		} else if (selectedBus == 3) {
			
			
			player.transform.position = playerPos3.position;
		} else if (selectedBus == 4) {
			player.transform.position = playerPos4.position;
		}
	}
	public void CarKinematicFalse()
	{
		carKinematic1.isKinematic = false;
		carKinematic2.isKinematic = false;
		carKinematic3.isKinematic = false;
		carKinematic4.isKinematic = false;
	}
	public void OkButtonclicked()
	{
		FindObjectOfType<ChallanPositionScript> ().DialougeBoxFalse ();
		GPsound.enabled = false;
		Invoke ("ShowDancingDialog", 1);

	}
	void ShowDancingDialog(){
		DanceDialog.SetActive (true);
	}

	/// <summary>
	/// The 18-second completion timer starts before the dance, so it covers the one-second delay
	/// plus the dance itself.
	/// </summary>
	public void DanceDialogYesButtonClicked(){
		InvokeGameCompleteAfterDance ();
		DanceDialog.SetActive (false);

		Invoke ("StartDance", 1);
	}
	public void DanceDialogNoButtonClicked(){
		InvokeGameCompleteWithoutDance ();
		DanceDialog.SetActive (false);

	}
	void StartDance(){
		Dancesound.enabled = true;

		// Unparents the child named "Harry" first so it stays active when PlayerAnimator is
		// deactivated below; the fake policeman is placed at the same spot.
		PlayerAnimator.transform.Find("Harry").parent = null;
		FakePoliceMan.SetActive (true);
		FakePoliceMan.transform.position = PlayerAnimator.transform.position;
		PlayerAnimator.SetActive (false);



	}

	public void InvokeGameCompleteAfterDance(){
		Invoke ("Gamecomplete", 18);

	}
	public void InvokeGameCompleteWithoutDance(){
		Invoke ("Gamecomplete", 2);

	}
	public void Gamecomplete(){
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();
	}
}
