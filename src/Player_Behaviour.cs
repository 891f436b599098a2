/*
 * Reports the player's death to Updater on hitting an Obstacle-tagged collider. It reacts to
 * Updater's death broadcast by hiding itself and the PlayerTrail object and spawning an explosion.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Behaviour : MonoBehaviour
{

	private void OnEnable()
	{
		// The handler is added here and removed in OnDisable, so only an active player responds.
		Updater.BroadCastPlayerDeath += OnDeath;
	}

	private void OnDisable()
	{
		Updater.BroadCastPlayerDeath -= OnDeath;
	}

	private void Update()
	{
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.transform.CompareTag("Obstacle"))
		{

			Debug.Log(collision.transform.position);
			FindObjectOfType<Updater>().PlayerKilled();

		}
	}

	public void OnDeath(int dummy)
	{
		// Deactivating runs OnDisable, which removes this handler from BroadCastPlayerDeath.
		gameObject.SetActive(false);
		GameObject.FindGameObjectWithTag("PlayerTrail").SetActive(false);
		FindObjectOfType<Updater>().InstantiatePlayerExplosion(transform);
	}

	void OnDestroy()
	{

	}
}
