using UnityEngine;

public class skyEnemyMover : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody2D> ().velocity = transform.localScale.x * (new Vector2 (speed, 0));
	}
}
