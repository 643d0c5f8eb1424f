using UnityEngine;

/// <summary>
/// On each bus: while the nitro button is held, the bus speeds up forward.
/// </summary>
public class VehicleNitro : MonoBehaviour {

	public float boost = 10f;
	bool isNitroOn;

	void Update () {
		if (isNitroOn) {
			Rigidbody body = GetComponent<Rigidbody> ();
			body.velocity = body.velocity + transform.rotation * new Vector3 (0, 0, boost * Time.deltaTime);
		}
	}

	public void NitroButtonClickedDown1 () {
		isNitroOn = true;
	}

	public void NitroButtonClickedUp1 () {
		isNitroOn = false;
	}
}
