/*
 * A bomb: it falls on from the plane's velocity under gravity and is used up by the first thing
 * it hits.
 */
using UnityEngine;

public class Drop : MonoBehaviour {

	public Vector2 initvelocity;

	void Start () {
		GetComponent<Rigidbody2D> ().velocity = initvelocity;
	}

	void OnTriggerEnter2D () {
		Destroy (gameObject);
	}
}
