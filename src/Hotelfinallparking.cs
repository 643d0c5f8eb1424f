/*
 * Final parking spot. A sitcar object entering the trigger starts filling parkingimage at one unit
 * per second, and leaving before it is full resets the fill. Once full, every frame Update keeps
 * the selected car kinematic, turns its matching object 0.5 degrees about the y axis, hides the
 * game buttons, stops camera velocity following and hides the parking path. Six seconds after the
 * first full frame, the win is reported through GameplayScript.ShowGameComplete.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class Hotelfinallparking : MonoBehaviour {

	public Image parkingimage;
	bool Isfinalparking;
	bool isCompleteInvoked;
	public GameObject car1,car2,car3,car4,car1com,car2com,car3com,car4com;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (parkingimage.fillAmount < 1 && Isfinalparking==true) {

			parkingimage.fillAmount += Time.deltaTime * 1f;
		}
		// The exact comparison works because fillAmount is clamped at 1; from then on this block
		// repeats every frame, which keeps the car turning.
		if (parkingimage.fillAmount == 1f && Isfinalparking == true) {
			
			int selectedBus = PlayerPrefs.GetInt ("SelectedBus", 1);
			if (selectedBus == 1) {
				car1.GetComponent<Rigidbody> ().isKinematic = true;
				// At 0.5 degrees per frame, 60 frames per second turn the car 30 degrees a second.
				car1com.transform.eulerAngles = new Vector3 (car1com.transform.eulerAngles.x, car1com.transform.eulerAngles.y + 0.5f, car1com.transform.eulerAngles.z);

			} else if (selectedBus == 2) {
				car2.GetComponent<Rigidbody> ().isKinematic = true;
				car2com.transform.eulerAngles = new Vector3 (car2com.transform.eulerAngles.x, car2com.transform.eulerAngles.y + 0.5f, car2com.transform.eulerAngles.z);

			} else if (selectedBus == 3) {
				car3.GetComponent<Rigidbody> ().isKinematic = true;
				car3com.transform.eulerAngles = new Vector3 (car3com.transform.eulerAngles.x, car3com.transform.eulerAngles.y + 0.5f, car3com.transform.eulerAngles.z);

			} else if (selectedBus == 4) {
				car4.GetComponent<Rigidbody> ().isKinematic = true;
				car4com.transform.eulerAngles = new Vector3 (car4com.transform.eulerAngles.x, car4com.transform.eulerAngles.y + 0.5f, car4com.transform.eulerAngles.z);

			}
			FindObjectOfType<GameplayScript> ().HideGameButtons ();
			FindObjectOfType<VehicleCameraController> ().smoothFollowSettings.followVelocity = false;
			parkingimage.enabled = false;
			transform.Find ("parking path").gameObject.SetActive (false);
			// Without this flag, a new 6-second Invoke would be queued on every frame.
			if (!isCompleteInvoked) {
				isCompleteInvoked = true;
				Invoke ("ShowgameComplete", 6f);
			}
		}

	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals ("sitcar")) {

			parkingimage.enabled = true;
			Isfinalparking=true;

		}

	}

	private void OnTriggerExit(Collider other)
	{
		if (parkingimage.fillAmount >= 1) {
			return;
		}

		Isfinalparking = false;
		parkingimage.fillAmount=0f;
		parkingimage.enabled = false;
	}

	public void ShowgameComplete()
	{
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();

	}
}
