using UnityEngine;

public class spashScript : MonoBehaviour {

	private float counter;

	private Color temp;

	// Use this for initialization
	void Start () {
		temp = Color.black;
		temp.a = 0.0f;
		GetComponent<SpriteRenderer> ().color = temp;
		
	}
	
	// Update is called once per frame
	void Update () {

		if (counter > 2.0f) {
		 temp.a += 2.0f* Time.deltaTime;
			GetComponent<SpriteRenderer> ().color = temp;
		}

		counter += Time.deltaTime;

		if (temp.a > 1f) {
			Application.LoadLevel (1);
		}

	}
}
