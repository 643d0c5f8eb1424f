/*
 * Opens the challan dialog when a "challan" trigger is hit, zeroing the stored joystick input and
 * hiding the on-foot joystick held by ExitCarScript. DialougeBoxFalse, called from
 * ExitCarScript.OkButtonclicked, closes the dialog and the parking path and starts the passenger's
 * animator.
 */
using UnityEngine;

public class ChallanPositionScript : MonoBehaviour 
{
	public GameObject challanobjectivetext;
	public  GameObject challandialouge;
	public GameObject passengercharacter;
	public GameObject parkingpath;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The active check stops another trigger hit from redoing this while the dialog is open.
		if (other.tag.Equals ("challan")&&challandialouge.activeInHierarchy==false) 
		{
			PlayerPrefs.SetFloat("JoyStickValX",0);
			PlayerPrefs.SetFloat("JoyStickValY",0);
			FindObjectOfType<ExitCarScript>().MyJoystick.SetActive(false);
			print ("joystick false");
			challandialouge.SetActive (true);

		}
		
	}
	public void DialougeBoxFalse()
	{

		challandialouge.SetActive(false);
		parkingpath.SetActive (false);

		passengercharacter.SetActive (true);

		passengercharacter.GetComponent<Animator>().enabled=true;
	}
}
