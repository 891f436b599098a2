using UnityEngine;

public class Camera_Movement : MonoBehaviour
{
	public Transform target;
	public float speed;

	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		float time = speed * Time.deltaTime;
		Vector3 pos = transform.position;
		pos.y = Mathf.Lerp(transform.position.y, target.transform.position.y, time);
		pos.x = Mathf.Lerp(transform.position.x, target.transform.position.x, time);
		transform.position = pos;
    }
}
