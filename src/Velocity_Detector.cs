using UnityEngine;

public class Velocity_Detector : MonoBehaviour
{
	public Vector2 currentPosition;
	public Vector2 previousPosition;
	public float velocity;

    // Start is called before the first frame update
    void Start()
    {
		previousPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
		currentPosition = gameObject.transform.position;

		velocity = Vector2.Distance(currentPosition, previousPosition) / Time.deltaTime;

		previousPosition = currentPosition;
    }
}
