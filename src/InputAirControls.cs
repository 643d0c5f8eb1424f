/*
 * Static translation and rotation axes, each -1, 0 or 1, set by on-screen button events so other
 * scripts can read them without a reference.
 */
using UnityEngine;

public class InputAirControls : MonoBehaviour {


	static public float translation;
	static public float rotation;



	public void Up(){

		translation = 1f;
		Debug.Log (translation);
	}


	public void TranslateStill(){
		translation = 0f;
		Debug.Log (translation);
	}

	public void Down(){
		Debug.Log (translation);
		translation = -1f;
	}

	public void Left(){
		 rotation = 1f;
	}



	public void Right(){
		 rotation = -1f;
	}

	public void RotateStill(){
		rotation = 0f;
	}


}
