/*
 * Mode menu where each button's first child marks the selection. Start shows the marker for the
 * stored GameMode. The two click handlers swap markers and store 0 for normal or 1 for fast, which
 * Movement reads to set speed. A stored value other than 0 or 1 leaves both markers unchanged.
 */
using UnityEngine;

public class gamemodeHandler : MonoBehaviour {

	public GameObject normal;
	public GameObject fast;
	// Use this for initialization
	void Start () {

		int gameMode = PlayerPrefs.GetInt ("GameMode");

		if (gameMode == 1) {
		
			fast.transform.GetChild (0).gameObject.SetActive (true);
			normal.transform.GetChild (0).gameObject.SetActive (false);

		}
		if (gameMode == 0) {

			normal.transform.GetChild (0).gameObject.SetActive (true);
			fast.transform.GetChild (0).gameObject.SetActive (false);

		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void normalclick(){

		fast.transform.GetChild (0).gameObject.SetActive (false);
		normal.transform.GetChild (0).gameObject.SetActive (true);

		PlayerPrefs.SetInt ("GameMode" ,0 );

	}

	public void fastClick(){

		normal.transform.GetChild (0).gameObject.SetActive (false);
		fast.transform.GetChild (0).gameObject.SetActive (true);

		PlayerPrefs.SetInt ("GameMode" , 1 );

	}
}
