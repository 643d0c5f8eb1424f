/*
 * Level list with no lock check. Any button stores its zero-based index plus one as CurrentLevel,
 * shows the Loading image and loads Environment Selection synchronously.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScriptScroll : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Time.timeScale carries across scene loads, and GameplayScript.ShowGameOver leaves it at
		// 0.
		Time.timeScale = 1;

		int totalLevels = PlayerPrefs.GetInt ("totalLevels",1);

	}

	public void LevelButtonClicked(int level){

		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("CurrentLevel", (level + 1));
		GameObject.Find ("Loading").GetComponent<Image> ().enabled=(true);
		Application.LoadLevel ("Environment Selection");
	}

	// Update is called once per frame
	void Update () {

	}

	public void BackButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");


	}
}
