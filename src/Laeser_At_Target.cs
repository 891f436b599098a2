using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Laeser_At_Target : MonoBehaviour
{
	LineRenderer lr; 
    // Start is called before the first frame update
    void Start()
    {
		lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
		lr.SetPosition(0, transform.position);
		lr.SetPosition(1, GetComponent<Object_Whirler>().throwable.position);
    }
}
