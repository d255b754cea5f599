/*
 * Steers the missile toward the player every frame once launchMissile is set, flying at a speed
 * fixed in Start from the stored game mode. Leaving a 40-unit radius or touching any trigger sets
 * isDead, and the next Update destroys it.
 */
using UnityEngine;

public class Homing : MonoBehaviour {
	public GameObject player;
	public GameObject expsmall;
	public bool launchMissile;
	private float speed;
    public bool isDead;
	// Use this for initialization
	void Start () {
       int mode = PlayerPrefs.GetInt("GameMode");
		// Modes other than 0 or 1 leave speed at 0, so the missile turns but never moves.
		if(mode == 1){
			speed = 6.0f;
		}
		if(mode == 0){
			speed = 4.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
        if (launchMissile)
        {
            ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
            pss[0].Play();
            pss[1].Play();
            Vector3 diff = player.transform.position - transform.position;
            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            Vector3 rot = transform.rotation.eulerAngles;
            rot.z = rot_z;
            // Lerping by deltaTime*2 closes only part of the angle each frame (about 3% at 60
            // fps), so turning eases instead of snapping.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(rot), Time.deltaTime * 2.0f);
            this.gameObject.GetComponent<Rigidbody2D>().velocity = transform.rotation * new Vector2(speed, 0.0f);
        }
        if (transform.position.magnitude > 40.0f)
        {
            isDead = true;
        }
         
        if(isDead)
        {
            Destroy(this.gameObject);
        }
	}

    void OnTriggerEnter2D()
    {
        isDead = true;
        GameObject g = Instantiate(expsmall, transform.position, Quaternion.identity);
        Destroy(g, 3.0f);
    }
}
