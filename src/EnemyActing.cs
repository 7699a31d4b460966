/*
 * Moves the enemy back and forth along x each frame, between its starting x and Movedist units to
 * the right, and turns it to face the way it travels.
 */
using UnityEngine;

public class EnemyActing : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed = 10f;
    public int Movedist = 5;
    public bool _isFacingRight = true;
    public bool MoveRight = true;
    private float _startPos;
    private float _endPos;

    public void Awake()
    {

        _startPos = transform.position.x;
        // With a start x of 2 and Movedist 5, the patrol runs between x 2 and 7.
        _endPos = _startPos + Movedist;
    }

    private void Update()
    {
        // Patrol back and forth between the start and end positions.
        if (MoveRight == true)
        {
            transform.position += Vector3.right * Time.deltaTime * speed;
            if (_isFacingRight == false)
            {
                Flip();
            }
        }

        if (MoveRight == false)
        {
            transform.position += Vector3.left * Time.deltaTime * speed;
            if (_isFacingRight == true)
            {
                Flip();
            }
        }

        // Direction changes only after a bound is overshot, so the enemy passes slightly beyond
        // each end.
        if (transform.position.x > _endPos && MoveRight == true)
        {
            MoveRight = false;

        }

        if (transform.position.x < _startPos && MoveRight == false)
        {
            MoveRight = true;
        }


    }






    private void Flip()
    {
        _isFacingRight = !_isFacingRight;
        transform.Rotate(0f, 180f, 0f);
    }
}
