using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public VirtualJoystick joystick;
	private Rigidbody rigid;

	public float speed = 150f;

    // Start is called before the first frame update
    void Start()
    {
		rigid = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
		rigid.AddForce(joystick.InputDirection * speed * Time.deltaTime);
    }
}
