using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Straight_Line : MonoBehaviour
{
	LineRenderer lr;
	public int length;
	
    // Start is called before the first frame update
    void Start()
    {
		lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        lr.SetPosition(0,transform.position  + transform.up * length / 2);
		lr.SetPosition(1,transform.position - transform.up * length / 2);
	}
}
