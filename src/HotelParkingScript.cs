/*
 * First stage of hotel parking. While a sitcar object sits in this trigger, Update fills
 * parkingimage at one unit per second. Once it is full, PlayerParkingPostionTransform freezes the
 * selected car, swaps the path markers and shows an objective dialog. Confirming that dialog hands
 * over to ParkingboyScript by showing its arrow and enabling its box collider.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class HotelParkingScript : MonoBehaviour {

	public Image parkingimage;
	bool isparkingtrue;
	public Rigidbody car1,car2,car3,car4;

	public GameObject parkingimageobject,exitcarbutton,hotelparkingpath,hotelparkingobjectivedialouge,parkingboypath;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Image.fillAmount is clamped at 1, so after about one second this branch stops, and the
		// full-fill block below has run exactly once.
		if (parkingimage.fillAmount < 1 && isparkingtrue==true) {

			parkingimage.fillAmount += Time.deltaTime*1f;
			PlayerParkingPostionTransform ();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// GetComponentInChildren checks the entering object itself first, so the sitcar tag may
		// sit on its own collider or on a child's.
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals ("sitcar")) {

			parkingimage.enabled = true;
			isparkingtrue=true;

		}

	}

	/// <summary>
	/// Any object leaving resets the fill, not only the car, until the car is parked.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (parkingimage.fillAmount >= 1) {
			return;
		}

		isparkingtrue = false;
		parkingimage.fillAmount=0f;
		parkingimage.enabled = false;
		parkingimageobject.SetActive (true);
		hotelparkingpath.SetActive (true);
		parkingboypath.SetActive (false);
	}

	public void PlayerParkingPostionTransform()
	{
		if (parkingimage.fillAmount >= 1) {
			 

			FindObjectOfType<GameplayScript> ().HideGameButtons ();
			parkingimage.enabled = false;
			// SelectedBus defaults to 1; a value outside 1 to 4 leaves every car non-kinematic.
			int selectedBus = PlayerPrefs.GetInt ("SelectedBus", 1);

			if(selectedBus==1)
			{
				car1.isKinematic = true;
					}
			else if(selectedBus==2)
			{
				car2.isKinematic = true;
				
			}
			else if(selectedBus == 3)
			{
				car3.isKinematic = true;
				
			}
			else if(selectedBus == 4)
			{
				car4.isKinematic = true;
				
			}
			parkingimageobject.SetActive (false);
			exitcarbutton.SetActive (true);
			hotelparkingpath.SetActive (false);
			parkingboypath.SetActive (true);
			hotelparkingobjectivedialouge.SetActive (true);

		}


	}

	public void OKhotelparkingobjectivedialougeclicked()
	{
		FindObjectOfType<ParkingboyScript> ().arrow.SetActive (true);
		hotelparkingobjectivedialouge.SetActive (false);
		FindObjectOfType<ParkingboyScript> ().GetComponent<BoxCollider> ().enabled = true;
	}
}
