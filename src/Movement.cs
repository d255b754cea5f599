/*
 * Flies the player at constant speed toward the joystick angle. The sprite is flipped vertically
 * when moving left, and the plane is bounced off the top of the camera view.
 */
using UnityEngine;
using UnityEngine.UI;

public class Movement : MonoBehaviour {

	public float rotation;
	public VirtualJoystick joystick;

	private float tempTime;

	private float speed;

	float boundaryRadius = 0.5f;

	// Use this for initialization
	void Start () {
		rotation = 0f;

		// GameMode 1 gives speed 5 and mode 0 gives 3; any other value leaves speed at 0.
		int gameMode = PlayerPrefs.GetInt ("GameMode");

		if (gameMode == 1) {
			speed = 5f;
		}

		if (gameMode == 0) {
			speed = 3f;
		}
	}

	// Update is called once per frame
	void FixedUpdate () {
		float yaw = joystick.getRotation ();

		// 400 is the joystick's not-dragging value; while tempTime is positive after a bounce,
		// joystick input is ignored.
		if (yaw != 400f && tempTime == 0f) {
			rotation = yaw;
		}

		Vector3 euler= transform.eulerAngles;
		euler.z = rotation;
		Quaternion rot = Quaternion.Euler (euler);
		// Turns 10% of the way toward the target each physics step.
		transform.rotation= Quaternion.Lerp (transform.rotation, rot, 0.1f);

		GetComponent<Rigidbody2D> ().velocity = transform.right.normalized * speed;

		//flipping the sprite
		if (GetComponent<Rigidbody2D> ().velocity.x < 0) {
			transform.localScale = new Vector3 (1, -1, 1);
		}

		if (transform.localScale.y == -1f) {
			if (GetComponent<Rigidbody2D> ().velocity.x >= 0) {
				transform.localScale = new Vector3 (1, 1, 1);
			}

		}

		Vector3 pos = transform.position;

		// At the top edge the heading is mirrored, e.g. 30 degrees becomes -30, and steering is
		// locked for one second.
		if (pos.y + boundaryRadius > Camera.main.orthographicSize && tempTime == 0f) {
			rotation = -transform.eulerAngles.z;
			tempTime = 1.0f;

		}


		tempTime -= Time.deltaTime;
		if (tempTime < 0) {
			tempTime = 0;
		}

		transform.position = pos;
			
	}

}
