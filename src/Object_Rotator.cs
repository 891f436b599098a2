using UnityEngine;

public class Object_Rotator : MonoBehaviour
{
    public int speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
    }
}
