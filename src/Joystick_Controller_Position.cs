using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick_Controller_Position : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public void OnDrag(PointerEventData eventData)
	{
		transform.GetComponentInChildren<JS_Image_Script>().OnDrag(eventData);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Vector2 localPosition;            //Defining a Vector to store the position 
		RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<Image>().rectTransform, eventData.position, eventData.pressEventCamera, out localPosition);

		//Move the joystick image to the position the player touched, and not
		// have the joystick image stay in its original position.
		transform.GetChild(0).GetComponent<Image>().rectTransform.anchoredPosition = localPosition;

		transform.GetComponentInChildren<JS_Image_Script>().OnPointerDown(eventData);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		//Once we release the player's touch, move the joystick image out of the way
		transform.GetChild(0).GetComponent<Image>().transform.position = Vector3.up * 500;
	}

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
