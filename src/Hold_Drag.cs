/*
 * Reads the first touch each frame. A touch that begins within range of the throwable moves this
 * pivot there, picks the Object_Whirler spin direction, and hands the camera to the pivot. Ending
 * the touch sets direction to 0, which releases the throwable, and gives the camera back to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Hold_Drag : MonoBehaviour
{
    public Vector2 previousTouchPosition;
    public Vector2 touch_Position;
    public Text text;
    float angle;
    int lastDirection;
    public int range;
    public GameObject rangeReferenceSprite;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            touch_Position = Camera.main.ScreenToWorldPoint(touch.position);
                          
            // The distance is measured from the throwable, in world units.
            if(Vector2.Distance(touch_Position , GetComponent<Object_Whirler>().throwable.position) <= range)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    FindObjectOfType<Camera_Movement>().target = this.transform;
                    rangeReferenceSprite.SetActive(false);
                    // The reference point lies 5 units along the throwable's local up, so the sign
                    // of the angle tells which side of its facing the touch is on.
                    angle = this.GetComponent<Angle_Measure>().MeasureAngle(touch_Position, GetComponent<Object_Whirler>().throwable.TransformPoint(Vector2.up * 5), GetComponent<Object_Whirler>().throwable.transform.position);

                    // A negative angle gives -1; anything else, including 0 or -180, gives 1.
                    if (angle < 0 && angle > -180)
                    {
                        GetComponent<Object_Whirler>().direction = -1;

                    }
                    else
                    {
                        GetComponent<Object_Whirler>().direction = 1;

                    }

                    this.transform.position = touch_Position;
                }
            }

            // This runs for any ended touch, even one that began outside range.
            if (touch.phase == TouchPhase.Ended)
            {
                FindObjectOfType<Camera_Movement>().target = GetComponent<Object_Whirler>().throwable;
                rangeReferenceSprite.SetActive(true);
                GetComponent<Object_Whirler>().direction = 0;
            }
        }

       
        text.text = angle.ToString();
    }
}
