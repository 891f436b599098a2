/*
 * On hitting a collider tagged bounceTag, reflects the tracked direction about the first contact
 * normal, normalizes it and passes it to OnCollision, to which Laser_Movement subscribes.
 */
using UnityEngine;

public class Reflectio_Bounce_Calculation : MonoBehaviour
{
	public string bounceTag;

	public delegate void collided(Vector2 direction);
	public collided OnCollision;

	Vector2 reflectedDirection;
	Vector2 currentDirection;

	// Start is called before the first frame update
	void Start()
    {
		// The tracked direction starts as the local up axis, the same start direction
		// Laser_Movement uses.
		currentDirection = transform.up;    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.transform.CompareTag(bounceTag))
        {
			// For example, reflecting (0,1) off a normal of (0,-1) gives (0,-1).
			reflectedDirection =  Vector2.Reflect(currentDirection, collision.contacts[0].normal);
			reflectedDirection.Normalize();
			// The tracked direction only advances when a subscriber exists. Otherwise an error is
			// logged and the old direction is kept.
			if (OnCollision != null)
            {
				OnCollision(reflectedDirection);
				currentDirection = reflectedDirection;
			}
            else {
				Debug.LogError("OnCollision event on "+transform.name+" is not in use");
            }
        }
	}

    public void UpdateDirection(Vector2 directionReceived)
    {
		currentDirection = directionReceived;
    }
}
