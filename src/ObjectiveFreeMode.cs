/*
 * Objective dialog whose OK unpauses RigidbodyPause and sets isGameStarted but not
 * GameplayScript.instance.check, so GameplayScript.Update counts down only if check is already
 * true.
 */
using EVP;
using UnityEngine;

public class ObjectiveFreeMode : MonoBehaviour {

	public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start () {

	}

	public void ShowObjectiveDialog()
	{
		ObjectiveDialog.SetActive (true);
	}

	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive (false);
	}

	public void OkButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		FindObjectOfType<RigidbodyPause> ().pause = false;
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog ();
	}
}
