/*
 * Spawns a row of homing missiles beside the launcher and fires them one at a time while the
 * player is within camera width. On a hit it awards score, stops launched missiles and marks
 * unlaunched ones dead. The next Update then replaces the launcher with an explosion. Score and
 * the warning panel live on the Init component of the object tagged MASTER.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour {

	public GameObject missilePrefab;
	public GameObject player;
	public GameObject expBig;

	public int numMissiles;

	private int counter;

	private float coolDownTimer;

	private GameObject[] missiles;

	private bool isDead;

	private float fireDelay = 15f;

	private int notFirstLaunch;

	private GameObject master;
		
	// Use this for initialization
	void Start () {
	

		float xchange = 0.365f;
		float ychange = 0.37f;

		missiles = new GameObject[numMissiles];
		// Reads the flag and then sets it to 1, so the launcher warning appears only if no
		// launcher has ever been started before.
		notFirstLaunch = PlayerPrefs.GetInt ("notFirstLaunch");
		PlayerPrefs.SetInt ("notFirstLaunch", 1);

		master = GameObject.FindGameObjectWithTag ("MASTER");

		Quaternion myrotation = Quaternion.Euler (new Vector3 (0, 0, 90));

		for (int i = 0; i < numMissiles; i++) {

			// The first two missiles sit left of centre (x offset -0.365, then -0.495); the rest
			// sit right (+0.365, +0.505, ...), all 0.37 higher.
			if (i < 2) {
				Vector3 initPos = transform.position;
				initPos.x -= xchange + (i * 0.13f);
				initPos.y += ychange;
				missiles [i] = Instantiate (missilePrefab, initPos, myrotation);
				missiles [i].GetComponent<Homing> ().player = player;

			} else {
				Vector3 initPos = transform.position;
				initPos.x += xchange + ((i - 2) * 0.14f);
				initPos.y += ychange;
				missiles [i] = Instantiate (missilePrefab, initPos, myrotation);
				missiles [i].GetComponent<Homing> ().player = player;
			}

		}



	}

	// Update is called once per frame
	void Update () {

		if (isDead) {
			GameObject tempObj = Instantiate (expBig, transform.position, Quaternion.identity);
			Destroy (gameObject);
			Destroy (tempObj, 2.0f);
		}
		
		float distance = Mathf.Abs(transform.position.x - player.transform.position.x);

		float screenRatio =(float) Screen.width / Screen.height;
		// Half the visible width in world units; e.g. size 5 at 16:9 gives 8.89, so firing starts
		// when the player is under 7.89 units away horizontally.
		float widthOrtho = Camera.main.orthographicSize * screenRatio;

		if (coolDownTimer <= 0.0f && (distance < widthOrtho - 1f) && counter < numMissiles) {

			if (notFirstLaunch == 0) {
				notFirstLaunch = 1;
				master.GetComponent<Init> ().launcherWarning.SetActive (true);
			}

			missiles [counter].GetComponent<Homing> ().launchMissile = true;
			GetComponent<AudioSource> ().Play ();
			// Missiles launch in order through counter, at most one every 15 seconds.
			coolDownTimer = fireDelay;
			counter++;
		}

		coolDownTimer -= Time.deltaTime;

	}

	void OnTriggerEnter2D(){
	
		// Guards against repeated hits adding the score twice.
		if (isDead) {
			return;
		}
		isDead = true;
		master.GetComponent<Init> ().launcherWarning.SetActive (false);
		master.GetComponent<Init> ().scoreCount += 5;

		for (int i = 0; i < counter ; i++) {
		
			if (missiles [i] != null) {
				missiles [i].GetComponent<Homing> ().launchMissile = false;
			}

		}

		// Missiles from counter upward were never launched, so they are marked dead instead.
		for (int i = counter; i < numMissiles; i++) {
			missiles [i].GetComponent<Homing> ().isDead = true;
		}

	}


}
