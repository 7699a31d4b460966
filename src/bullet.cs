/*
 * Player projectile flying along its facing; it is destroyed on touching an Enemy, which it
 * damages, or a Wall.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed = 20f;
    /// <summary>
    /// At 3 damage, an Enemy with the default 5 health dies on the second hit.
    /// </summary>
    public int damage = 3;
    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = transform.right * speed;
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        Enemy enemy = hitInfo.GetComponent<Enemy>();
        Wall wall = hitInfo.GetComponent<Wall>();
        if (wall != null)
        {
            Destroy(gameObject);
        }
        if (enemy != null)
        {
            enemy.TakeDamage(damage);
            Destroy(gameObject);
        }

    }

}
