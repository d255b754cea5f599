/*
 * On-screen joystick. Drag events turn the pointer position into a vector of length at most 1 and
 * move the knob by it; pointer up clears both. getRotation reports that vector's angle in degrees
 * for Movement, or 400 when not dragging.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {
 
	private Image bgImg;
	private Image joystickImg;
	private Vector2 inputVector;

	private bool isDragging;

	void Start(){
		
		isDragging = false;
		bgImg = GetComponent<Image> ();
		joystickImg = transform.GetChild (0).GetComponent<Image> ();
	}

	public virtual void OnDrag (PointerEventData ped) {

		isDragging = true;
	
		Vector2 pos;

		if ( RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform, ped.position, ped.pressEventCamera , out pos)) {
		
			pos.x = pos.x/ bgImg.rectTransform.sizeDelta.x;
			pos.y = pos.y/ bgImg.rectTransform.sizeDelta.y ;

			// Scaling by the background size and shifting makes a pointer at local (-50, 50) on a
			// 100x100 image give (0, 0).
			inputVector = new Vector2 (pos.x * 2 + 1, pos.y * 2 - 1);

			if (inputVector.magnitude > 1) {
				inputVector.Normalize ();
			}

			// The knob moves at most one sixth of the background size from its rest point.
			joystickImg.rectTransform.anchoredPosition = new Vector2 (inputVector.x * (bgImg.rectTransform.sizeDelta.x/ 6), inputVector.y * (bgImg.rectTransform.sizeDelta.y/ 6));
		}
	}

	public virtual void OnPointerDown(PointerEventData ped){
		
	}

	public virtual void OnPointerUp(PointerEventData ped){

		isDragging = false;

		inputVector =  Vector2.zero;
		joystickImg.rectTransform.anchoredPosition = Vector2.zero;

		
	}

	public virtual float getRotation(){

		// Atan2 yields -180 to 180 degrees, so 400 cannot collide with a real angle.
		float rot = Mathf.Rad2Deg*Mathf.Atan2(inputVector.y, inputVector.x);

		if (isDragging == true)
			return rot;
		else
			return 400f;
		
	}

	public Vector3 getInputVector(){
		
		return new Vector3 (inputVector.x, inputVector.y, 0);
	}

}
