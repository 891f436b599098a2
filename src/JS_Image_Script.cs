/*
 * Converts pointer presses and drags on a joystick background into a clamped handle position, a
 * normalized direction and an angle in degrees. OnPointerDown makes the touch point the new center
 * in m_StartPos and then calls OnDrag, so a press and each later drag pass through
 * CalculateJSPosition, which updates the direction, the handle and the angle. The angle is then
 * raised through the static SendAngle event, and the direction through OnDragJS, both of which
 * Player_Movement subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JS_Image_Script : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
{

	public delegate void Drag(Vector2 direction);
	public static event Drag OnDragJS;

	public delegate void Angle(float angle);
	public static event Angle SendAngle;

	public Image bgImg;
	public Image jsImg;
	public Vector2 m_StartPos;
	public float sensitivity;
	public float angle;

    internal Vector2 direction;


    // Start is called before the first frame update
    void Start()
    {
		// Largest handle offset that keeps the handle inside the background: for a 200-wide
		// background and an 80-wide handle, 100 - 40 = 60.
		sensitivity = (bgImg.rectTransform.sizeDelta.x / 2) - (jsImg.rectTransform.sizeDelta.x / 2);
		m_StartPos = jsImg.rectTransform.anchoredPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CalculateJoystickAngle(Vector2 center, Vector2 JSPosition)
    {
        Vector2 normalizedDirection = (JSPosition - center);
        normalizedDirection.Normalize();
        // SignedAngle gives -180 to 180 degrees, counterclockwise from the background's up axis.
        angle = Vector2.SignedAngle(bgImg.rectTransform.up, normalizedDirection);
        // Maps negative angles into 0 to 360, so -90 becomes 270.
        if (angle < 0)
        {
            angle = 360 + angle;
        }
    }

    public void CalculateJSPositionUsingDirection()
    {
        // Recomputes the angle from the handle's current anchored position and raises both events
        // with the stored direction, without taking new pointer input.
        CalculateJoystickAngle(m_StartPos, jsImg.rectTransform.anchoredPosition);
        OnDragJS(direction);
        SendAngle(angle);
    }

	public void CalculateJSPosition(Vector2 center, Vector2 pos)
    {
        // The direction is measured from m_StartPos. On the press itself pos equals m_StartPos, so
        // the direction stays zero.
        direction = pos - m_StartPos;
        direction.Normalize();
        UpdateJSPosition(pos);
        CalculateJoystickAngle(center, pos);
    }

	public void UpdateJSPosition(Vector2 pos)
    {
        // getting the proper postion of the joystick

        Vector2 direction = pos - m_StartPos;

        //clamping the movement of the joystick inside the image
        direction = Vector2.ClampMagnitude(direction, sensitivity);

        // The clamped offset itself becomes the anchored position, so the handle is at most
        // sensitivity units from its anchor.
        jsImg.rectTransform.anchoredPosition = direction;
    }

	public virtual void OnDrag(PointerEventData eventData)
	{

		Vector2 localPosition = Vector2.zero;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, eventData.position, eventData.pressEventCamera, out localPosition);

        CalculateJSPosition(m_StartPos, localPosition);

        // SendAngle is null when nothing has subscribed.
        if(SendAngle!=null)
            SendAngle(angle);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
        Vector2 localPosition = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, eventData.position, eventData.pressEventCamera, out localPosition);
        // Each press recenters the joystick where the touch lands.
        m_StartPos = localPosition;

        CalculateJSPosition(m_StartPos, localPosition);

        // Running OnDrag here sends the angle on the press too, not only after the first drag.
        OnDrag(eventData);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
	}
}
