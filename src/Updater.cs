/*
 * Starts a coroutine that fires the gun at a fixed real-time interval and counts each shot in
 * enemiesAlive. It relays kills and the player's death through static delegates, and spawns
 * explosion effects that destroy themselves after 5.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Updater : MonoBehaviour
{
    public UnityEvent BroadcastGamePaused;
    public UnityEvent BroadcastGameResumed;
    /// <summary>
    /// Static delegates of this type carry one int; the player-death broadcast always sends -1.
    /// </summary>
    public delegate void BroadcastHandler(int no);
    [Header("Explosion GameObject")]
    public Transform playerExplosionEffect;
    public Transform enemyExplosionEffect;
    [Header("Laser Bullet Configuration")]
    public Transform laserBulletPrefab;
    public int bulletSpeed;
    public int timeIntervalBetweenShots;
    public Spawn_Laser_Bullets gun;
    public int enemiesAlive;

    public static BroadcastHandler SendEnemisAliveInfo;
    public static BroadcastHandler BroadCastPlayerDeath;

    void Start()
    {
        // Starting the coroutine by name passes the interval to it as its argument.
        StartCoroutine("StartShooting", timeIntervalBetweenShots);
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator StartShooting(int timeIntervalBetweenShots)
    {
        
        while (true)
        {
            gun.SpawnBullets(laserBulletPrefab, bulletSpeed);
            enemiesAlive++;
            // WaitForSecondsRealtime ignores Time.timeScale, so firing keeps its pace when the
            // time scale changes.
            yield return new WaitForSecondsRealtime(timeIntervalBetweenShots);
        }
    }

    public void EnemyKilled()
    {
        enemiesAlive--;
        // Listeners receive the count after the decrement.
        SendEnemisAliveInfo(enemiesAlive);
    }

    public void PlayerKilled()
    {
        BroadCastPlayerDeath(-1);
    }

    public void InstantiatePlayerExplosion(Transform postionToInstantiate)
    {
       Destroy(Instantiate(playerExplosionEffect.gameObject, postionToInstantiate.position, postionToInstantiate.rotation), 5.2f);
    }

    public void InstantiateEnemyExplosion(Transform postionToInstantiate)
    {
        Destroy(Instantiate(enemyExplosionEffect.gameObject, postionToInstantiate.position, postionToInstantiate.rotation), 5.2f);
    }
}
