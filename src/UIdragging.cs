/*
 * Lets the player rearrange the joystick, bomb and shockwave buttons by dragging UI elements
 * tagged draggable. done saves their anchored positions to PlayerPrefs and loads scene 1; Start
 * restores them once a layout has been saved.
 */
using UnityEngine;
using UnityEngine.UI ;
using UnityEngine.EventSystems; 
using System.Collections.Generic;

public class UIdragging : MonoBehaviour {

	public Transform canvastransform;
	bool dragging;
	Vector2 originalPosition;
	public Transform objectToDrag;
	public GameObject bombDrop;
	public GameObject shockwave;
	public GameObject joystick;

	float bx;
	float by;
	float sx;
	float sy;
	float jx;
	float jy;

	List<RaycastResult> hitObjects = new List<RaycastResult>(); 

	// Use this for initialization
	void Start () {
	
		int config = PlayerPrefs.GetInt ("HasConfigured");


		if (config == 1) {
			
			Vector2 newJoystick = new Vector2 (PlayerPrefs.GetInt ("jx"), PlayerPrefs.GetInt ("jy"));
			// Undoes the offset done applies: a joystick x of -200 is stored as -50 and restored
			// as -200.
			newJoystick = newJoystick + new Vector2 (-150f, 150f);
			joystick.GetComponent<RectTransform> ().anchoredPosition = newJoystick;


			Vector2 newBomb = new Vector2 (PlayerPrefs.GetInt ("bx"), PlayerPrefs.GetInt ("by"));
			bombDrop.GetComponent<RectTransform> ().anchoredPosition = newBomb;


			Vector2 newSW = new Vector2 (PlayerPrefs.GetInt ("sx"), PlayerPrefs.GetInt ("sy"));
			shockwave.GetComponent<RectTransform> ().anchoredPosition = newSW;

		}

		dragging = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Every frame the button is held, the topmost draggable UI element under the pointer is
		// moved to the pointer's screen position.
		if (Input.GetMouseButton (0)) {
		objectToDrag = GetDraggableTransformUnderMouse ();

			if (objectToDrag != null) {
				dragging = true;
				originalPosition = objectToDrag.position;
				if (dragging) {
					objectToDrag.position = (Input.mousePosition);
				}
			}

		}
		if (Input.GetMouseButtonUp (0)) {
			dragging = false;
		}

	}
		
	private GameObject GetObjectUnderMouse() 
	{ 
	//returns the Game Object touched or hovering on 
		var pointer = new PointerEventData(EventSystem.current); 
		pointer.position = Input.mousePosition; 

		EventSystem.current.RaycastAll(pointer, hitObjects); 
		// Only the first raycast hit is considered; with no hits, nothing is dragged.
		if (hitObjects.Count <= 0) return null; 

		return hitObjects[0].gameObject; 
	} 

	private Transform GetDraggableTransformUnderMouse() 
	{ 
	//tells whether the Game Object touched or hovering on has a draggable tag
		var clickedObject = GetObjectUnderMouse(); 
		if (clickedObject != null && clickedObject.tag == "draggable" ) 
		{ 
			return clickedObject.transform; 
		} 
		return null; 
	} 

	public void done(){

	
		bx = bombDrop.GetComponent<RectTransform> ().anchoredPosition.x;
		by = bombDrop.GetComponent<RectTransform> ().anchoredPosition.y;

		sx = shockwave.GetComponent<RectTransform> ().anchoredPosition.x;
		sy = shockwave.GetComponent<RectTransform> ().anchoredPosition.y;

		jx = joystick.GetComponent<RectTransform> ().anchoredPosition.x;
		jy = joystick.GetComponent<RectTransform> ().anchoredPosition.y;

		Debug.Log (jx);
		PlayerPrefs.SetInt ("HasConfigured", 1);

		// Positions are truncated to whole units when saved.
		PlayerPrefs.SetInt ("bx", (int) bx );
		PlayerPrefs.SetInt ("by", (int) by );

		PlayerPrefs.SetInt ("sx", (int) sx);
		PlayerPrefs.SetInt ("sy", (int) sy);

		// Stored shifted by +150/-150, which Start reverses with -150/+150.
		PlayerPrefs.SetInt ("jx", (int) jx + 150);
		PlayerPrefs.SetInt ("jy", (int) jy - 150);



		Application.LoadLevel (1);

	}


}
