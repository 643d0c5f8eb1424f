/*
 * Objective dialog. OK unpauses RigidbodyPause and sets both GameplayScript.instance.check and
 * isGameStarted, the two flags GameplayScript.Update needs before it counts down.
 */
using EVP;
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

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

		GameplayScript.instance.check = true;
		FindObjectOfType<RigidbodyPause> ().pause = false;
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog ();
	}
}
