using UnityEngine;

public class skyEnemyCollision : MonoBehaviour {

	bool isDead;

	public GameObject expBig;

	// Use this for initialization
	void Start () {
		isDead = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isDead) {

			if (transform.parent != null) {
				Destroy (transform.parent.gameObject);
			} else {
				Destroy (gameObject);
			}

		}
	}

	void OnTriggerEnter2D(){
	
		isDead = true;
		GameObject tempObj = Instantiate (expBig, transform.position, Quaternion.identity);
		Destroy (tempObj, 3.0f);
	}
}
