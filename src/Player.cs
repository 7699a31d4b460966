/*
 * Drives the player from input: horizontal movement, jumping, facing, and scene changes for death,
 * restart and reaching the goal. It holds health and ammo, which enemy bullets and Weapon change
 * through takeDamage and shoot, or directly, and it pushes them to the HealthBar and Ammo
 * displays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public Rigidbody2D rb;
    public float Speed =10f;
    public float JumpY = 5f;
    public SpriteRenderer mySprite;
    public int maxHealth = 5;
    public int maxAmmo = 10;
    public bool isGrounded;
    public int currentHealth;
    public int currentAmmo;
    public bool dead;
    public HealthBar healthBar;
    public Ammo ammoCounter;
    private bool facingRight =true;


    void Start()
    {

        currentHealth = maxHealth;
        currentAmmo = maxAmmo;
        healthBar.SetMaxHealth(maxHealth);
        // Values go as strings because Ammo.setAmmo parses and prints them.
        ammoCounter.setAmmo(maxAmmo.ToString(), currentAmmo.ToString());
    }
    
    // Update is called once per frame
    void Update()
    {
        Jump();
        var move = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
        transform.position += move * Time.deltaTime * Speed;
        
        if(Input.GetAxisRaw("Horizontal") > 0 && !facingRight)
        {
            flip();
        }
        else if (Input.GetAxisRaw("Horizontal") < 0 && facingRight)
        {
            flip();
        }
        if (dead == true)
        {
            // Death is only acted on here in Update; takeDamage just sets the flag.
            SceneManager.LoadScene("GameOver");
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("Gameplay");
        }
        // Refreshed every frame because Weapon also changes currentAmmo directly, which does not
        // update the display.
        ammoCounter.setAmmo(maxAmmo.ToString(), currentAmmo.ToString());
    }

    public void takeDamage(int damage)
    {
        currentHealth -= damage;
        healthBar.SetHealth(currentHealth);
        // If health is 0 or less, mark the player as dead
        if (currentHealth <= 0)
        {
           // With maxHealth 5 and enemy bullets dealing 1, the fifth hit sets dead.
           dead = true;
        }

    }

    public void shoot(int bullet)
    {
        
        // No lower bound here; Weapon only calls this while currentAmmo is nonzero.
        currentAmmo -= bullet;
    }



    void Jump()
    {
        if (Input.GetButtonDown("Jump") && isGrounded == true) //lets me jump from force as well as having collider layers being stopped
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, JumpY), ForceMode2D.Impulse);
        }
    }

    private void flip(){
        facingRight = !facingRight;
        transform.Rotate(0f, 180f, 0f);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Win") //end game once box is gotten
        {
            SceneManager.LoadScene("Victory");
        }
    }
}
