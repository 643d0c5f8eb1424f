/*
 * Orbits the camera around target at a fixed distance. x and y hold yaw and pitch in degrees,
 * seeded from the starting rotation. While the pointer drags on the scene's EventTrigger, mouse
 * axes steer the angles; otherwise yaw drifts slowly. In both cases the camera eases toward the
 * goal pose every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOrbitScript : MonoBehaviour {


	public Transform target;
	public float distance = 10.0f;
	public float lerpSpeed = 15f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;

	public float yMaxLimit = 80f;
	public bool isDrag = false;
	public Quaternion rotation;
	public Vector3 position;
	private float x = 0.0f;
	private float y = 0.0f;

	private Camera cam;
	private Event mouseEvent;
	// Use this for initialization
	void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		// This adds Drag and EndDrag listeners, which toggle isDrag, to the first EventTrigger
		// found in the scene; without them isDrag stays false.
		HandleDragEvent ();
		// Make the rigid body not change rotation

        cam = GetComponent<Camera>();
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

		Time.timeScale = 1;
	}
	void Update()
	{
		if (isDrag == true) {
			x += Input.GetAxis ("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis ("Mouse Y") * ySpeed * 0.02f;

			y = ClampAngle (y, yMinLimit, yMaxLimit);

			rotation = Quaternion.Euler (y, x, 0);
			// Rotating (0, 0, -distance) puts the camera distance units behind target along its
			// view direction, so it keeps facing target.
			position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;

			// The lerp factor is lerpSpeed times frame time, for example 15 × 0.016 ≈ 0.24 of the
			// remaining gap per frame at 60 fps.
			transform.rotation = Quaternion.Lerp (transform.rotation, rotation, lerpSpeed * Time.deltaTime);
			transform.position = Vector3.Lerp (transform.position, position, lerpSpeed * Time.deltaTime);
		}
		else {
			// With the default xSpeed this adds 0.01 × 250 × 0.02 = 0.05 degrees of yaw per frame.
			x += 0.01f * xSpeed * 0.02f;

			y = ClampAngle (y, yMinLimit, yMaxLimit);

			rotation = Quaternion.Euler (y, x, 0);
			position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;

			transform.rotation = Quaternion.Lerp (transform.rotation, rotation, lerpSpeed * Time.deltaTime);
			transform.position = Vector3.Lerp (transform.position, position, lerpSpeed * Time.deltaTime);
		}
		
	}

	private float ClampAngle(float angle, float min, float max)
	{
		// The angle wraps by at most one turn and is then clamped to the pitch limits, -20 to 80
		// by default; yaw is never clamped.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

	public void HandleDragEvent(){
		EventTrigger trigger = FindObjectOfType<EventTrigger> ();

		EventTrigger.Entry entryDrag = new EventTrigger.Entry ();
		EventTrigger.Entry entryDragEnd = new EventTrigger.Entry ();

		entryDrag.eventID = EventTriggerType.Drag;
		entryDragEnd.eventID = EventTriggerType.EndDrag;

		entryDrag.callback.AddListener((data)=>{OnPointerDrag((PointerEventData)data);});
		entryDragEnd.callback.AddListener((data)=>{OnEndDrag((PointerEventData)data);});

		trigger.triggers.Add (entryDrag);
		trigger.triggers.Add (entryDragEnd);
	}


	public void OnPointerDrag(PointerEventData eventData)
	{
		Debug.Log ("Drag");
		isDrag = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		isDrag = false;
	}
}
