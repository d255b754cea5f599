using UnityEngine;

public class birdMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position -= new Vector3 (4 * Time.deltaTime, -2 * Time.deltaTime, 0);

	}
}
