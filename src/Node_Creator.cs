/*
 * Links this object's children into a doubly linked chain of NodeInfo in hierarchy order, then
 * passes the first child and the child count to Ray_Chain_Creator to draw it. It needs at least
 * two children, and the node field must already refer to child 0.
 */
using UnityEngine;

public class Node_Creator : MonoBehaviour
{
	public NodeInfo node;
	int totalNodeCount;

    // Start is called before the first frame update
    void Start()
    {
		totalNodeCount = transform.childCount;
		// This link is set through the node field before the loop overwrites it. The first node's
		// previousNode and the last node's nextNode stay unset, so Ray_Chain_Creator's walk stops
		// at the last child.
		node.nextNode = transform.GetChild(1).GetComponent<NodeInfo>();
		for(int i = 1;i < totalNodeCount - 1; ++i)
        {
			node = transform.GetChild(i).GetComponent<NodeInfo>();
			node.previousNode = transform.GetChild(i - 1).GetComponent<NodeInfo>();
			node.nextNode = transform.GetChild(i+1).GetComponent<NodeInfo>();
		}
		// After the loop, node is child count-2, so this step moves to the last child.
		node = node.nextNode;
		node.previousNode = transform.GetChild(totalNodeCount-2).GetComponent<NodeInfo>();

		GetComponent<Ray_Chain_Creator>().CreateRayChain(transform.GetChild(0).GetComponent<NodeInfo>(), totalNodeCount);


		

	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
