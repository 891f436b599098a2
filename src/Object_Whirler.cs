/*
 * Swings the throwable around this object's position while direction is nonzero. When Hold_Drag
 * sets direction to 0, it moves the throwable straight along its local up at the last linearSpeed,
 * which flings it.
 */
using UnityEngine;

    public class Object_Whirler : MonoBehaviour
    {
        public Transform throwable;
        Rigidbody2D rb;

        public float speed;
        public float linearSpeed;

        public int direction = 1;
        public float angle;

        // Use this for initialization
        void Start()
        {
            rb = throwable.GetComponent<Rigidbody2D>();
        }

        // Update is called once per frame
        void Update()
        {
            if(direction != 0)
            {
                // Points the throwable's right axis toward or away from the pivot, so its up stays
                // tangent to the circle.
                rb.transform.right = (rb.transform.position - transform.position) * (-direction);
                rb.transform.RotateAround(transform.position, (-direction) * Vector3.forward, speed * Time.deltaTime);
                
                // Converts degrees per second into units per second. For example, speed 90 at
                // radius 2 gives 90/360·2π·2 ≈ 3.14.
                linearSpeed = speed / 360 * 2 * Mathf.PI * Vector2.Distance(transform.position, throwable.position);
            }
            else
            {
                rb.MovePosition(throwable.position + rb.transform.up * linearSpeed * Time.deltaTime) ;
            }
              
            Vector2 touchPosWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Debug.DrawLine(throwable.position, touchPosWorld);
            Debug.DrawLine(throwable.position, (Vector2)throwable.TransformPoint(Vector2.up * 5));

            // angle is recomputed every frame from the mouse position.
            angle = this.GetComponent<Angle_Measure>().MeasureAngle(touchPosWorld, GetComponent<Object_Whirler>().throwable.TransformPoint(-Vector2.up * 5), GetComponent<Object_Whirler>().throwable.transform.position);

        }

        private void FixedUpdate()
        {
            
        }
    }
