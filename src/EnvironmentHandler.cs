using UnityEngine;

public class EnvironmentHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void BackButtonClicked(){
		Application.LoadLevel("MainMenu");
	}
	public void EnvironmentButtonClicked(int index){
		// The static field keeps the chosen environment after BusSelection loads.
		GameConstants.enviormentNo = index;
		Application.LoadLevel ("BusSelection");
	}
}
