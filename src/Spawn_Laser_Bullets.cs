using UnityEngine;

public class Spawn_Laser_Bullets : MonoBehaviour
{
	Transform bullet;
	Laser_Movement laserbullet;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void SpawnBullets(Transform laserBulletPrefab,int bulletSpeed)
    {
		bullet = Instantiate(laserBulletPrefab, transform.position, transform.rotation);
		laserbullet = bullet.GetComponent<Laser_Movement>();
		laserbullet.SetSpeed(bulletSpeed);
		laserbullet.SetInitialLaserDirection(bullet.transform.up);
    }
}
