/*
 * Blinks two lens flares in turn forever. blueLight flashes car1BL twice over half a second and
 * then starts redLight, which does the same with car1RL and starts blueLight again, for a
 * one-second cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LensFlayerHandlerScript : MonoBehaviour {
	public LensFlare car1BL;
	public LensFlare car1RL;

	// Use this for initialization
	void Start () {
		StartCoroutine (blueLight ());

	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator blueLight()
	{
		car1BL.enabled = true;
		yield return new WaitForSeconds (0.1f);
		car1BL.enabled = false;
		yield return new WaitForSeconds (0.1f);
		car1BL.enabled = true;
		yield return new WaitForSeconds (0.1f);
		car1BL.enabled = false;
		yield return new WaitForSeconds (0.2f);

		// Each coroutine ends right after starting the other, so only one runs at a time.
		StartCoroutine (redLight ());


	}


	IEnumerator redLight()
	{
		car1RL.enabled = true;
		yield return new WaitForSeconds (0.1f);
		car1RL.enabled = false;
		yield return new WaitForSeconds (0.1f);
		car1RL.enabled = true;
		yield return new WaitForSeconds (0.1f);
		car1RL.enabled = false;
		yield return new WaitForSeconds (0.2f);

		StartCoroutine (blueLight ());

	}


}
