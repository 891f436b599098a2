using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Ray_Chain_Creator : MonoBehaviour
{
	int index;
	LineRenderer lr;

	// Start is called before the first frame update
	void Start()
    {
		lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void CreateRayChain(NodeInfo node, int size)
    {
		GetComponent<LineRenderer>().positionCount = size;
		while(node.nextNode!= null)
        {
			GetComponent<LineRenderer>().SetPosition(index++, node.transform.position);
			node = node.nextNode;
        }
		GetComponent<LineRenderer>().SetPosition(index++, node.transform.position);
	}
}
