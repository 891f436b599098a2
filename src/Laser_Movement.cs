using UnityEngine;

[RequireComponent(typeof(Reflectio_Bounce_Calculation))]
public class Laser_Movement : MonoBehaviour
{
	public int speed;
	
	public Vector2 laserDirection;

	Reflectio_Bounce_Calculation reflectionCalculator;

	// Start is called before the first frame update
	void Start()
    {
		laserDirection = transform.up;
		reflectionCalculator = GetComponent<Reflectio_Bounce_Calculation>();
		reflectionCalculator.OnCollision += GetReflectDirection;
    }

    // Update is called once per frame
    void Update()
    {
		transform.position += (Vector3)laserDirection* speed * Time.deltaTime;
    }

	public void SetSpeed(int no)
    {
		speed = no;
	}

	//called by the spawner
	public void SetInitialLaserDirection(Vector2 direction)
    {
		laserDirection = direction;
    }

	public void GetReflectDirection(Vector2 reflectDirection)
    {
		laserDirection = reflectDirection;
    }
}
