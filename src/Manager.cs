/*
 * Lets the player browse four plane sprites and choose one, based on the plane and highest level
 * stored in PlayerPrefs. Start reads both values. next and prev step the index, decide whether
 * that plane is locked, and update the images and the back button. back saves the last unlocked
 * plane shown and loads scene 1. Update hides the arrow buttons at either end of the range.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour {
	public Image target;
	public Image targetLevelText;

	public Sprite[] planes;
	public Sprite[] levelText;


	public GameObject nextBuuton;
	public GameObject prevButton;
	public GameObject backButton;

	int currentPlane;
	/// <summary>
	/// The plane that back saves; it changes only when an unlocked plane is displayed, so browsing
	/// onto locked planes keeps the earlier choice.
	/// </summary>
	int actualPlane;
	int highestLevel;


	void Start () {
		int soundDisabled = PlayerPrefs.GetInt ("soundDisabled");
		if (soundDisabled == 1) {
			AudioListener.volume = 0.0f;
		} else {
			AudioListener.volume = 1.0f;
		}

		currentPlane = PlayerPrefs.GetInt ("currentPlane");
		highestLevel = PlayerPrefs.GetInt ("maxLevel");

		actualPlane = currentPlane;

		target.GetComponent<Image> ().sprite = planes [currentPlane];
		// The lock overlay starts hidden (alpha 0).
		targetLevelText.GetComponent<Image> ().color = new Color (1, 1, 1, 0);

	}

	public void next(){
	
		currentPlane++;

		bool isLocked = true;

		// Unlock rule: plane 0 is always open, plane 1 needs highestLevel above 4, plane 2 above
		// 9, plane 3 above 14; e.g. highestLevel 10 unlocks planes 0 to 2 only.
		if (currentPlane == 0) {
			actualPlane = currentPlane;
			isLocked = false;
		} else if (currentPlane == 1 && highestLevel > 4) {
			actualPlane = currentPlane;
			isLocked = false;
		}

		if (currentPlane == 2 && highestLevel > 9 ){
			actualPlane = currentPlane;
			isLocked = false;
		}

		if(currentPlane == 3 && highestLevel > 14 ){
			actualPlane = currentPlane;
			isLocked = false;
		}

		GetComponent<AudioSource> ().Play ();
	
		// The lock test above runs on the unclamped index; clamping happens only afterwards,
		// before the array lookups.
		currentPlane = Mathf.Clamp (currentPlane, 0,3);
	
		target.GetComponent<Image> ().sprite = planes [currentPlane];
		// Overlay texts are indexed one below the plane: plane 1 uses levelText[0], plane 3 uses
		// levelText[2], and plane 0 also maps to 0.
		targetLevelText.GetComponent<Image> ().sprite = levelText [Mathf.Clamp(currentPlane-1,0,2)];
		// A locked plane shows its level overlay and hides back, so it cannot be saved as the
		// chosen plane.
		if (isLocked) {
			targetLevelText.GetComponent<Image> ().color = new Color (1,1,1,1);
			backButton.SetActive (false);
		}
		else {
			targetLevelText.GetComponent<Image> ().color = new Color (1,1,1,0);
			target.GetComponent<Image> ().color = Color.white;
			backButton.SetActive (true);
		}

	}

	public void prev(){

		currentPlane--;

		bool isLocked = true;

		if (currentPlane == 0) {
			actualPlane = currentPlane;
			isLocked = false;
		} else if (currentPlane == 1 &&  highestLevel > 4 ) {
			actualPlane = currentPlane;
			isLocked = false;
		}

		if (currentPlane == 2 && highestLevel > 9){
			actualPlane = currentPlane;
			isLocked = false;
		}

		if(currentPlane == 3 && highestLevel > 14 ){
			actualPlane = currentPlane;
			isLocked = false;
		}


		GetComponent<AudioSource>().Play();

		currentPlane = Mathf.Clamp (currentPlane, 0,3);

		target.GetComponent<Image> ().sprite = planes[currentPlane];
		targetLevelText.GetComponent<Image> ().sprite = levelText [Mathf.Clamp(currentPlane-1,0,2)];

		if (isLocked) {
			targetLevelText.GetComponent<Image> ().color = new Color (1,1,1,1);
			backButton.SetActive (false);
		}
		else {
			targetLevelText.GetComponent<Image> ().color = new Color (1,1,1,0);
			target.GetComponent<Image> ().color = Color.white;
			backButton.SetActive (true);
		}

	}

	public void back(){
		GetComponent<AudioSource>().Play ();
		// Stores actualPlane rather than currentPlane, so the saved plane is always one that
		// passed the unlock test.
		PlayerPrefs.SetInt ("currentPlane", actualPlane);
	
		Application.LoadLevel(1);
	}

	void Update(){

		// Hides prev at plane 0 and next at plane 3, otherwise shows both.
		if (currentPlane == 0) {
			prevButton.SetActive (false);
		} else if(currentPlane == 3) {
			nextBuuton.SetActive (false);
		}else {
			prevButton.SetActive (true);
			nextBuuton.SetActive (true);
		}

	}
}
