/*
 * End-of-level buttons: each one shows an ad, plays the click sound and resets the time scale
 * before loading a scene.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}

	public void NextButtonClicked()
	{
		AdsController.instance.ShowIntertestial ();

		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		// For example, CurrentLevel 15 becomes 16 and is saved, then MainMenu loads because the
		// level limit is 15.
		int level = PlayerPrefs.GetInt ("CurrentLevel", 1);
		level++;
		
		PlayerPrefs.SetInt ("CurrentLevel", level);
		if (level <= 15) {
			Application.LoadLevel ("Level" + level);
		} else {

			Application.LoadLevel ("MainMenu");
		}
	}
	public void HomeButtonClicked()
	{
		AdmobScript.instance.HideBannerView ();

		AdsController.instance.ShowUnityAds();
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
}
