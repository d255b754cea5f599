using UnityEngine;

public class Mover : MonoBehaviour {

	public GameObject target;

	public float factor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {


		if (target != null) {
			Vector3 position = transform.position;

			float vel = target.GetComponent<Rigidbody2D> ().velocity.x;
			position.x = Mathf.Lerp (position.x, (target.transform.position.x+vel)/factor, Time.fixedDeltaTime);
			transform.position = position;
		}

	}
}
