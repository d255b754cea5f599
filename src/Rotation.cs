using UnityEngine;

public class Rotation : MonoBehaviour {

	public Vector3 axis;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.rotation = this.transform.rotation * Quaternion.AngleAxis (1500 * Time.deltaTime, axis);
	 
	}
}
