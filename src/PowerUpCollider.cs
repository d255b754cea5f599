/*
 * Drifts a power-up upward at half a unit per second. When a PLAYER-tagged collider touches it, it
 * adds one bomb or one shockwave to the Init counts and is destroyed on the next Update.
 */
using UnityEngine;

public class PowerUpCollider : MonoBehaviour {

	public bool isShockwavePowerUp;

	bool isDead;

	// Use this for initialization
	void Start () {
		isDead = false;
	}
	
	// Update is called once per frame
	void Update () {

		transform.position += new Vector3 (0, Time.deltaTime/2f ,0);

		if (isDead) {
			Destroy (gameObject);
		}


	}

	void OnTriggerEnter2D(Collider2D other){
	
		if (other.tag != "PLAYER") {
			return;
		}

		isDead = true;
		GameObject master = GameObject.FindGameObjectWithTag ("MASTER");

		if (!isShockwavePowerUp) {
			master.GetComponent<Init> ().numberOfBombs = master.GetComponent<Init> ().numberOfBombs + 1;
		} else {
				master.GetComponent<Init> ().numberOfShockWaves = master.GetComponent<Init> ().numberOfShockWaves + 1;


		}


	}

}
