/*
 * Counts the hits the plane takes; when its health is gone it takes no more and the master's Init
 * opens the ad panel. Power-ups and a finished level's fade-out don't hurt.
 */
using UnityEngine;

public class CollisionHandler : MonoBehaviour {

	public int heath;
	public bool avoidCollision;

	void OnTriggerEnter2D (Collider2D other) {
		if (avoidCollision || heath <= 0 || other.GetComponent<PowerUpCollider> () != null) {
			return;
		}

		heath--;

		if (heath <= 0) {
			GameObject master = GameObject.FindGameObjectWithTag ("MASTER");
			master.GetComponent<Init> ().watchAdState = true;
		}
	}
}
