/*
 * Keeps a ground unit on the terrain layer by casting two rays downward from points 0.3 units
 * ahead and behind. It averages their normals and hit points to tilt and place the unit, then
 * advances it by speed along its facing. If either ray misses, it snaps to x = maxDistance.
 */
using UnityEngine;

public class pathMover : MonoBehaviour {
	
	public float speed;
	public float deAcceleration;
	public float offsetY;

	private float maxDistance;



	// Use this for initialization
	void Start () {

		// Negative scale flips the snap point, e.g. scale -1 gives +20.
		maxDistance = -20f * transform.localScale.x;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	

		Vector3 v1 = transform.position - transform.right.normalized * 0.3f+ transform.up*0.3f;
		Vector3 v2 = transform.position + transform.right.normalized * 0.3f+ transform.up*0.3f;

		int mask = LayerMask.NameToLayer("terrain");

		RaycastHit2D hit1 = Physics2D.Raycast (v1, -transform.up, 10.0f, 1<<mask);	//Hits pertaining ot the 'terrain' layer
		RaycastHit2D hit2 = Physics2D.Raycast (v2, -transform.up, 10.0f, 1 << mask);

		if (hit1 != null && hit2 != null) {
		
			// Both rays must hit terrain; one-sided contact falls through to the snap below.
			if (hit1.collider != null && hit2.collider != null) {
				

				Vector2 avgNormal = (hit1.normal + hit2.normal) / 2.0f;
				Vector2 avgPoint = (hit1.point + hit2.point) / 2.0f;

				transform.up = Vector3.Lerp (transform.up, avgNormal, 0.1f);

				transform.position = new Vector3 (avgPoint.x, avgPoint.y, transform.position.z) + transform.up * offsetY;
				transform.position += transform.localScale.x * transform.right.normalized * Time.fixedDeltaTime * speed;


				// deAcceleration is subtracted each physics step and speed never drops below 0.
				speed = speed - deAcceleration;
				if (speed < 0) {
					speed = 0;
				}

				return;
			}
		}

		float newX = maxDistance;
		float newY = 0;
		Vector3 vec = new Vector3(newX, newY, transform.position.z);

		RaycastHit2D hit = Physics2D.Raycast(vec, -transform.up , 10.0f, 1<<mask);

		transform.position = new Vector3 (maxDistance, hit.point.y , transform.position.z);
		transform.rotation = Quaternion.identity;






	}
}
