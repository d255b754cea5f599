/*
 * Drops bombs in bursts: drops are at least 0.25 s apart, and after maxBombs a fireDelay cooldown
 * starts. With maxBombs 3, three bombs fall 0.25 s apart, then there is a 1.5 s wait.
 */
using UnityEngine;

public class playerShooting : MonoBehaviour {

	private float coolDownTimer;

	public GameObject bombPrefab;
	public int maxBombs;
	public float fireDelay = 1.5f;
	public int numberOfShockWaves;

	private int bombsDroped;

	// Use this for initialization
	void Start () {
		bombsDroped = 0;
	}
	
	// Update is called once per frame
	void Update () {

		coolDownTimer -= Time.deltaTime;

	}

	public void DropBomb(){

		if (coolDownTimer <= 0.0f) {

			// A partial burst is forgotten if the player waited more than fireDelay beyond the
			// cooldown.
			if (bombsDroped < maxBombs && coolDownTimer < -fireDelay) {
				bombsDroped = 0;
			}

			coolDownTimer = 0.25f;

				// Set on the prefab before Instantiate so the new bomb copies the player's
				// velocity.
				bombPrefab.GetComponent<Drop> ().initvelocity = gameObject.GetComponent <Rigidbody2D>().velocity;

			Instantiate (bombPrefab, transform.position, transform.rotation);

			

			bombsDroped++;

			if (bombsDroped == maxBombs) {
				coolDownTimer = fireDelay;
				bombsDroped = 0;
			}

		}

	}
}
