/*
 * Enemy projectile that flies along its facing; on a trigger hit it damages a Player, or it
 * vanishes on a Wall.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed = 18f;
    public int damage = 1;
    // Start is called before the first frame update
    void Start()
    {
        // transform.right follows the fire point's rotation, so the shot heads the way the shooter
        // faces.
        rb.velocity = transform.right * speed;
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        Player player = hitInfo.GetComponent<Player>();
        Wall wall = hitInfo.GetComponent<Wall>();
        if (wall != null)
        {
            Destroy(gameObject);
        }

        if (player != null)
        {
            player.takeDamage(damage);
            Destroy(gameObject);
        }

    }
}
