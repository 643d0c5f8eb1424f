/*
 * Main menu. Start shows the banner ad, resets timeScale, shows the menu buttons and may open the
 * rate dialog. The rate and exit dialogs each replace the button group while open and restore it
 * when closed. Escape or the quit button opens the exit dialog, and Yes quits the application.
 */
using UnityEngine;

public class MainMenuScriptNew : MonoBehaviour {

	public GameObject MainMenuButtons;
	public GameObject RateUsDialog;
	public GameObject ExitDialog;


	void Start()
	{
		AdsController.instance.ShowBannerTR ();



		Time.timeScale = 1;

		RateUsDialog.SetActive (false);
		ExitDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
		// The ShowRateDialog key counts menu visits from 1 and rises on every Start, so visits 3,
		// 6, 9 and so on show the dialog until AlreadyRated is set.
		int  rateScreenShown= PlayerPrefs.GetInt ("ShowRateDialog", 1);
		int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated");
		if (alreadyRated == 0 && rateScreenShown % 3 == 0) {

			ShowRateDialog ();
		}

		rateScreenShown++;
		PlayerPrefs.SetInt ("ShowRateDialog", rateScreenShown);

	}



	public void PlayButtonClicked()
	{
		// The interstitial is requested before the scene change starts.
		AdsController.instance.ShowIntertestial ();

		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel("ModeSelection");

	}

	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)) {
			ShowExitDialog ();
		}
	}

	public void ShowRateDialog()
	{
		RateUsDialog.SetActive (true);
		MainMenuButtons.SetActive (false);

	}

	public void LikeButtonClicked()
	{
		// Setting AlreadyRated stops all later prompts; Later only closes the dialog, so it
		// returns on the next multiple of three.
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		RateUsDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=MIVIZA+Games");
	}

	public void LaterButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		RateUsDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
	}


	public void ShowExitDialog()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		MainMenuButtons.SetActive (false);
		ExitDialog.SetActive (true);
	}

	public void YesButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.Quit ();

	}

	public void NoButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		MainMenuButtons.SetActive (true);
		ExitDialog.SetActive (false);
	}

	public void QuitButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		ShowExitDialog ();
	}

	public void MoreAppsButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=MIVIZA+Games");
	}
}
