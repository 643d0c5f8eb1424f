/*
 * Level selection screen. Levels below the stored totalLevels count are unlocked. Picking one
 * records it as CurrentLevel and, after two seconds, loads BusSelection asynchronously while a
 * slider shows progress. Picking a locked level opens lockdialog instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject[] LevelsBtns;
	int selectedLevel;
	public GameObject Loading;
	public Slider slider;
	public GameObject lockdialog;
	int totalLevels;
	// Use this for initialization
	void Awake() {
	}
	void OnEnable(){
		AdsController.instance.ShowChartBoost();
	}
	void Start () {
		

		Time.timeScale = 1;

		totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		// This defaults CurrentLevel to the newest unlocked level: with totalLevels 3,
		// CurrentLevel becomes 3.
		selectedLevel = totalLevels - 1;

		PlayerPrefs.SetInt ("CurrentLevel", (selectedLevel + 1));
		GameObject lockArea = GameObject.Find ("Locks");
		// The first child of each unlocked button is hidden; buttons from index totalLevels onward
		// keep theirs.
		for (int i = 0; i < totalLevels; i++) {
			LevelsBtns [i].transform.GetChild (0).gameObject.SetActive (false);

		}

	}

	public void LevelButtonClicked(int level){

		// Buttons pass a zero-based index: with totalLevels 3, indices 0 to 2 load, and index 2
		// stores CurrentLevel 3.
		if (level < totalLevels) {
			GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
			PlayerPrefs.SetInt ("CurrentLevel", (level + 1));
			Loading.SetActive (true);

			Invoke ("LoadBusSelection", 2f);

			print ("Currentr Level is " + PlayerPrefs.GetInt ("CurrentLevel"));
		} else {
			Debug.Log ("Level Is Locked");
			lockdialog.SetActive(true);
		}
		
	}

	void ShowChartboostAd(){
		print ("CB Called");
	}

	public void LoadBusSelection(){
		StartCoroutine (WaitforLoadBusSelection());
	}

	public void SelectButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}

	public void showAd(){
	}
	// Update is called once per frame
	void Update () {
		
	}

	public void BackButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("ModeSelection");


	}
	IEnumerator WaitforLoadBusSelection(){


		AsyncOperation async = SceneManager.LoadSceneAsync ("BusSelection");
		async.allowSceneActivation = true;
		while (!async.isDone) {
			// AsyncOperation.progress runs from 0 to 1, so it is scaled to a 0 to 100 slider
			// value.
			slider.value = async.progress * 100;

			yield return null;

		}

	}
}
