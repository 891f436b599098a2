/*
 * Measures the angle at a center point between the directions to two other points, keeping the
 * last result in angle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

    public class Angle_Measure : MonoBehaviour
    {

        public Transform point1;
        public Transform point2;
        public float angle;
        Vector2 direction1;
        Vector2 direction2;



        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Returns the signed angle in degrees from p1's direction to p2's, in -180..180, with
        /// counterclockwise positive; for example, directions (1,0) then (0,1) give 90.
        /// </summary>
        public float MeasureAngle(Vector2 p1, Vector2 p2, Vector2 center)
        {
            direction1 = (p1-center).normalized;
            direction2 = (p2-center).normalized;

            angle = Vector2.SignedAngle(direction1, direction2);

            return angle;
        }

        //alternative formulae for angle calculation

        public float MeasureAnglev2(Vector2 p1, Vector2 p2, Vector2 center)
        {
            angle = Mathf.Acos(Vector2.Dot(p1 - center, p2 - center) / (Vector2.Distance(p1, center) * Vector2.Distance(p2, center))) * Mathf.Rad2Deg;
            return angle; 
        }
    }
