/*
 * Runs one level's HUD and outcome. Start lays out the control buttons from the stored Controls
 * setting and the nitro UI from SelectedMode. Update then counts LevelTime down once check and the
 * static isGameStarted are both true and the pause menu is closed. When the clock runs out
 * ShowGameOver runs; ShowGameComplete pays cash for a win and may unlock the next level. The
 * static instance and flags are shared with other scripts.
 */
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete;
	public Text TimeText;
	public float LevelTime;
	private float currentTime;
	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	public Text RewardText;
	public GameObject completeText;
	public GameObject pausedialouge;
	public GameObject nitrobutton;
	public GameObject timebar;
	public GameObject pausebtn;
	public GameObject resetbutton;
	public AudioSource nitrobuttonsound;
	/// <summary>
	/// Gate for the countdown in Update; ObjectiveDialogScript.OkButtonClicked sets it to true.
	/// </summary>
	public bool check = false;
	public static GameplayScript instance;


    void Awake() {
		instance = this;
	}

	void Start () {

		if (PlayerPrefs.GetInt ("Controls") == 1) {
			GameButtons [0].SetActive (true);
			GameButtons [1].SetActive (true);
			GameButtons [2].SetActive (false);

		} else if(PlayerPrefs.GetInt("Controls") == 2){
			GameButtons [0].SetActive (false);
			GameButtons [1].SetActive (false);
			GameButtons [2].SetActive (true);
		}
		int modeSelected = PlayerPrefs.GetInt ("SelectedMode");
		if (modeSelected == 1) {
			nitrobutton.SetActive (true);
			GameObject.Find ("nitrobar").SetActive (false);
		} else if (modeSelected == 2) {
			nitrobutton.SetActive (true);
		}

		isGameStarted = false;
		isGameComplete = false;
		currentTime = LevelTime;

	}



	public void HideGameButtons(){
		foreach(GameObject Btn in GameButtons){
			Btn.SetActive (false);
		}
	}

	public void ShowGameButtons(){
		foreach(GameObject Btn in GameButtons){
			Btn.SetActive (true);
		}
		// The same layout as Start: a missing Controls key leaves every button shown.
		int selected = PlayerPrefs.GetInt ("Controls");
		if (selected == 1) {
			GameButtons [2].SetActive (false);
		} else if (selected == 2) {
			GameButtons [0].SetActive (false);
			GameButtons [1].SetActive (false);
		}

	}


	void Update () {
		if (check == true) {

			if (isGameStarted == true && currentTime > 0 && PauseMenuScript.isGamePaused == false) {
				currentTime -= Time.deltaTime;
				TimeText.text = ToMinuteSeconds (currentTime);

			} else if (isGameStarted == true && isGameComplete == false && currentTime <= 0 && PauseMenuScript.isGamePaused == false) {
				ShowGameOver ();

			}
		}
			

	}

	public void ShowGameOver(){
		isGameComplete = true;
		HideGameButtons ();
		GameFailDialog.SetActive (true);
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("LevelFailsound").GetComponent<AudioSource> ().Play ();
		// Freezing timeScale halts physics and deltaTime-driven motion behind the fail dialog;
		// ShowGameComplete leaves time running.
		Time.timeScale = 0.0f;
	
	}
		
	public void ShowAdGameComplete(){
		// Invoke counts scaled time, so while timeScale is 0 the call waits.
		Invoke ("ShowGameComplete", 2f);
	}

	public void ShowAdGamefail(){
		Invoke ("ShowGameOver", 2f);
	}

	public void ShowGameComplete(){
		completeText.SetActive (false);
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		int userCash = PlayerPrefs.GetInt ("UserCash");
		// The reward is 100 times the level number: level 3 adds 300 to UserCash and shows "300".
		userCash = userCash + (100 * currentLevel);
		RewardText.text = (100 * currentLevel) + "";
		PlayerPrefs.SetInt ("UserCash", userCash);
		// Only finishing the highest unlocked level raises totalLevels, for example from 4 to 5;
		// replaying an earlier level pays but unlocks nothing.
		if (currentLevel == totalLevels) {
			totalLevels++;
			PlayerPrefs.SetInt ("totalLevels", totalLevels);

		}

		isGameComplete = true;
		HideGameButtons ();
		GameCompleteDialog.SetActive (true);
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();

	}

	string ToMinuteSeconds(float time){
		// The float is truncated before dividing: 125.7 becomes 125, which is 2 minutes 5 seconds,
		// shown as "2 : 05".
		int minutes = (int)time / 60;
		int seconds = (int)time % 60;
		if (seconds < 10) {
			return (minutes + " : 0" + seconds);
		}
		return (minutes + " : " + seconds);
	}

	public void pausebuttonclicked(){
		AdsController.instance.ShowUnityAds();
		Time.timeScale = 0f;
		pausedialouge.SetActive (true);
	}

	public void ShowAd() {

		AdsController.instance.ShowIntertestial ();

	}

	public void NitroButtonClickedDown(){
		FindObjectOfType<VehicleNitro> ().NitroButtonClickedDown1 ();
		nitrobuttonsound.Play ();
	}

	public void NitroButtonClickedUp(){
		FindObjectOfType<VehicleNitro> ().NitroButtonClickedUp1 ();
		nitrobuttonsound.Stop ();
	}

}
