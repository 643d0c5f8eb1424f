using UnityEngine;

/// <summary>
/// Hides any bareer-tagged object that enters this trigger.
/// </summary>
public class GetPoints : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter(Collider other)
	{



		if (other.gameObject.tag.Equals ("bareer")) {
			Debug.Log ("ok");
			other.gameObject.SetActive (false);
		}
	}
}
