/*
 * Mode selection. Each mode stores SelectedMode, which GameplayScript.Start reads to set up the
 * nitro UI, then shows the loading panel and loads the next scene asynchronously while filling the
 * slider. Mode 1 goes straight to BusSelection; mode 2 goes to LevelSelection first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeSelectionScript : MonoBehaviour {

	public GameObject Loading;
	public Slider slider;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void cityStuntMode()
	{	GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("SelectedMode", 1);
		Loading.SetActive (true);
		StartCoroutine (WaitforcityStuntMode());

	}

	public void StuntMode()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("SelectedMode", 2);
		Loading.SetActive (true);
		StartCoroutine (WaitforStuntMode());




	}

	public void backbuttonclicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");

	}

	IEnumerator WaitforcityStuntMode(){


		AsyncOperation async = SceneManager.LoadSceneAsync ("BusSelection");
		async.allowSceneActivation = true;
		// The loop yields once per frame so the slider redraws during loading, and it ends when
		// isDone becomes true.
		while (!async.isDone) {
			slider.value = async.progress * 100;

			yield return null;

		}

	}

	IEnumerator WaitforStuntMode(){


		AsyncOperation async = SceneManager.LoadSceneAsync ("LevelSelection");
		async.allowSceneActivation = true;
		while (!async.isDone) {
			slider.value = async.progress * 100;

			yield return null;

		}

	}
}
