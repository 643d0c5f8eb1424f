/*
 * Flickers a UI image: at 0.03-second steps it shows flame1 to flame4 in turn and then hides the
 * image, a 0.15-second cycle that repeats by starting a fresh coroutine at the end. The waits use
 * scaled time, so the flicker stops while time is paused.
 */
using UnityEngine;
using System.Collections;

public class FlameAnimation : MonoBehaviour {
	public Sprite flame1,flame2,flame3,flame4;
	public UnityEngine.UI.Image Flame;
	float time;
	// Use this for initialization
	void Start () {
		time = 0.03f;
	
		StartCoroutine(Flaming ());
	}

	IEnumerator Flaming(){
		yield return new WaitForSeconds (time);
		Flame.enabled = true;
		Flame.sprite = flame1;
		yield return new WaitForSeconds (time);
		Flame.sprite = flame2;
		yield return new WaitForSeconds (time);
		Flame.sprite = flame3;
		yield return new WaitForSeconds (time);
		Flame.sprite = flame4;
		yield return new WaitForSeconds (time);
		Flame.enabled = false;
		StartCoroutine (Flaming ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
