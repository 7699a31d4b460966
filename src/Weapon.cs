/*
 * Fires a player bullet on Fire1 while ammo is nonzero, and refills ammo to maxAmmo when Q is
 * pressed with at most one round left.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public Transform firePoint;
    public GameObject bulletPrefab;
    public Player player;
    

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && player.currentAmmo != 0) {
            player.shoot(1);
            BulletAnimation();
            
        }
        else if (player.currentAmmo <= 1 && Input.GetKeyDown(KeyCode.Q))
        {
            // Q is ignored in any frame where a shot fires.
            player.currentAmmo = player.maxAmmo;
        }
    }

    void BulletAnimation()
    {
        Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
    }
}
