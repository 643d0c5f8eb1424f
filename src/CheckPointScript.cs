/*
 * Records the last checkpoint reached: on entering a "checkpoint" trigger it hides the path and
 * copies checkpointpos into the static x, y and z, which every instance shares.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour 
{
	
	public GameObject checkpointpath;
	public Transform checkpointpos;
	Transform temppos;
	public static float x;
	public static float y;
	public static float z;
	// Use this for initialization
	void Start (){	}
	
	// Update is called once per frame
	void Update () {	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("checkpoint")) 
		{	checkpointpath.SetActive (false);
			x=checkpointpos.position.x;
			y=checkpointpos.position.y;
			z=checkpointpos.position.z;

		}
	}
}
