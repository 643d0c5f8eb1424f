/*
 * Fail screen buttons. The time scale is set back to 1 because it carries over across scene loads,
 * and restart reloads the current scene.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour 
{
	public Transform cars;
	// Use this for initialization
	void Start () 
	{

	}
	
	public void RestartButtonClicked()
	{
		Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void HomeButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
	
	
}
