/*
 * Spawns bulletPrefab at Firepoint each time the countdown timer runs out.
 */
using UnityEngine;

public class EnemyFire : MonoBehaviour
{
    public Transform Firepoint;
    public GameObject bulletPrefab;
    public float timer =1f;
    public Enemy enemy;

    // Update is called once per frame

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            BulletAnimation();
            // After the first shot the interval is one second, whatever value timer started at.
            timer = 1f;
            
        }
    }

    void BulletAnimation()
    {
        Instantiate(bulletPrefab, Firepoint.position, Firepoint.rotation);
    }
}
