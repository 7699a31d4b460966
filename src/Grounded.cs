using UnityEngine;

public class Grounded : MonoBehaviour
{
    GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        // Must sit on a child of the player, because the parent holds the Player component.
        Player = gameObject.transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)// if it is on ground it is grounded
    {
        if(collision.collider.tag == "ground")
        {
            Player.GetComponent<Player>().isGrounded = true;
        }
    }

    /// <summary>
    /// Each contact sets or clears the flag on its own; no count of touching ground colliders is
    /// kept.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision) //if its jumping or is not on ground it is not grounded
    {
        if (collision.collider.tag == "ground")
        {
            Player.GetComponent<Player>().isGrounded = false;
        }
    }
}
