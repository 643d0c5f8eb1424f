using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour {

	GameObject LevelParent;
	public Text LevelText;
	// Use this for initialization
	void Start () {
		// LevelParent and the level number are read but not used here.
		LevelParent = GameObject.Find ("Levels");
		int selectedLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
