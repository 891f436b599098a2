/*
 * Turns drags on the background image into InputDirection, an x/z vector of length at most 1,
 * which PlayerMovement applies as force. It moves the handle image to match, and releasing resets
 * both to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	public Vector3 InputDirection { set; get; }

	public Image bgImg; // 바닥 조이스틱 이미지
	public Image jsImg; // 컨트롤 조이스틱 이미지

    // Start is called before the first frame update
    void Start()
    {
		bgImg = GetComponent<Image>();
		// GetComponentsInChildren also returns this object's own Image, so index 1 is the first
		// Image below it.
		jsImg = GetComponentsInChildren<Image>()[1];
		InputDirection = Vector3.zero;
    }

	public virtual void OnDrag(PointerEventData ped)
	{
		Vector2 pos = Vector2.zero;

		if( RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos)) 
		{
			// 범위 계산
			pos.x = pos.x / bgImg.rectTransform.sizeDelta.x;
			// Dividing by the image size turns the local position into a fraction of the
			// background.
			pos.y = pos.y / bgImg.rectTransform.sizeDelta.y;

			// Maps that fraction to -1 to 1. With pivot 0 and a width of 200, local x 150 gives
			// 0.75 and then 0.5. With pivot 1 the fraction runs from -1 to 0, and adding 1 instead
			// of subtracting gives the same range.
			float x = (bgImg.rectTransform.pivot.x == 1) ? pos.x * 2 + 1 : pos.x * 2 - 1;
			float y = (bgImg.rectTransform.pivot.y == 1) ? pos.y * 2 + 1 : pos.y * 2 - 1; 

			InputDirection = new Vector3(x,0,y);
			// Longer vectors are normalized, so the corner (1,0,1) becomes about (0.71,0,0.71).
			// The handle then moves up to a third of the background size from its anchor.
			InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

			// 조이스틱 이동
			jsImg.rectTransform.anchoredPosition = 
				new Vector3(InputDirection.x * (bgImg.rectTransform.sizeDelta.x /3), InputDirection.z * (bgImg.rectTransform.sizeDelta.y /3)); 
		}
	}

	public virtual void OnPointerDown(PointerEventData ped)
	{
		// A press acts as a drag, so input applies at once.
		OnDrag(ped);
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{
		// Releasing zeroes the input and recenters the handle.
		InputDirection = Vector3.zero;
		jsImg.rectTransform.anchoredPosition = Vector3.zero;
	} 
}
