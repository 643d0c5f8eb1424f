/*
 * Menu slideshow. InvokeRepeating calls playAnimation at once and then every 6 seconds, showing
 * one of four images at a time in the order 1, 2, 3, 4 and back to 1.
 */
using UnityEngine;

public class MainMenuAnimationScript : MonoBehaviour {

	public GameObject img1;
	public GameObject img2;
	public GameObject img3;
	public GameObject img4;

	int currentImg;

	void Start()
	{
		Time.timeScale = 1;
		currentImg = 1;
		InvokeRepeating ("playAnimation", 0f, 6f);
	}

	void playAnimation()
	{
		HideAll ();
		if (currentImg == 1)
		{
			img1.SetActive (true);

		}
		else if (currentImg == 2)
		{
			img2.SetActive (true);

		}
		else if (currentImg == 3)
		{
			img3.SetActive (true);
		}
		else if (currentImg == 4) 
		{
			img4.SetActive (true);
		}

		currentImg++;
		// Wrapping after image 4 makes the cycle repeat.
		if (currentImg > 4) {
			currentImg = 1;
		}
	}

	void HideAll()
	{
		img1.SetActive (false);
		img2.SetActive (false);
		img3.SetActive (false);
		img4.SetActive (false);

	}




	// Update is called once per frame
	void Update () {
		
	}
}
