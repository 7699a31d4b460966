using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int health = 5;
        
    /// <summary>
    /// Subtracts damage; a hit that brings health to zero or below destroys the enemy.
    /// </summary>
    public void TakeDamage(int damage)
    {
        health -= damage;
        
        // If health is 0 or less, destroy the enemy
        if(health <= 0)
        {
            Die();  // Kill the enemy
        }
        

    }


    void Die ()
    {
        Destroy(gameObject);
    }
}
