using UnityEngine;

public class Enemy_behaviour : MonoBehaviour
{
	public string playerTrailTag;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.transform.CompareTag(playerTrailTag))
		{
			FindObjectOfType<Updater>().EnemyKilled();
			GetComponent<TrailRendererWith2DCollider>().DestroyTrail();
			Kill();
		}
		else if (collision.transform.CompareTag("Player"))
		{
			FindObjectOfType<Updater>().PlayerKilled();
		}
	}

	private void Kill()
	{
		FindObjectOfType<Updater>().InstantiateEnemyExplosion(transform);
		Destroy(gameObject);
	}
}
