using UnityEngine;

public class Enemy_AI : MonoBehaviour
{
	public Transform target;

	public int minDist;
	public int moveSpeed;
	public int maxDist;

	public bool hadfired;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (Vector3.Distance(transform.position, target.position) >= minDist)
		{
			transform.right = target.position - transform.position;
			transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
			if (Vector3.Distance(transform.position, target.position) <= maxDist)
			{

			}
		}
	}
}
