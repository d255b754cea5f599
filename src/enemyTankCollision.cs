/*
 * On its first trigger hit a tank is flagged for destruction. Update then adds hitPoints to the
 * Init score, spawns an explosion at z -2, and sets the pathMover deceleration so the tank stops
 * over 20 physics steps. The tank is destroyed one second later.
 */
using UnityEngine;

public class enemyTankCollision : MonoBehaviour {


	public GameObject expBig;
	public bool isDead;
	public int hitPoints;


	private bool isDestroyed;

	void OnTriggerEnter2D(){
		if (!isDead) {
			isDestroyed = true;
		}
		isDead = true;
	}

	void Update(){

		if (isDestroyed) {
		
			GameObject master = GameObject.FindGameObjectWithTag ("MASTER");
			master.GetComponent<Init> ().scoreCount = master.GetComponent<Init> ().scoreCount + hitPoints;
			float tempSpeed = gameObject.GetComponent<pathMover> ().speed;
			Vector3 pos = transform.position;
			pos.z = -2;
			GameObject tempBigExp = Instantiate (expBig, pos , Quaternion.identity);
			gameObject.GetComponent<pathMover> ().deAcceleration = tempSpeed / 20;
			Destroy (gameObject,1.0f);
			Destroy (tempBigExp, 3.0f);
			// Clearing the flag makes the scoring run only once per tank.
			isDestroyed = false;
		}


	}

}
