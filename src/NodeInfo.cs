using UnityEngine;

public class NodeInfo : MonoBehaviour
{

	public NodeInfo previousNode;
	public NodeInfo nextNode;

	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
