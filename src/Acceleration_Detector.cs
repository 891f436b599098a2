using UnityEngine;

[RequireComponent(typeof(Velocity_Detector))]
public class Acceleration_Detector : MonoBehaviour
{
	public float acceleration;
	public float v2, v1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		v2 = GetComponent<Velocity_Detector>().velocity;
		acceleration = (v2 - v1) / Time.deltaTime;
		v1 = v2;
    }
}
