/*
 * Moves an enemy back and forth. Each frame it sets a constant horizontal velocity. Once it is
 * maxDistance from its start point, it reverses direction, flips the sprite and steps back
 * slightly.
 */
using UnityEngine;

public class MeleeController : MonoBehaviour
{
    Rigidbody2D rb;
    public Vector3 startingPos;
    public float moveForce = 2f;
    public float maxDistance = 2f;
    public SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startingPos = transform.position;
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
       
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = new Vector3(moveForce, 0f, 0f); 


        // Straight-line distance from the start point. After the sign flip the step of moveForce *
        // 0.1 points back toward the start; e.g. moving right at 2, it reverses to -2 and shifts
        // 0.2 units left.
        if (Mathf.Sqrt(Mathf.Pow(transform.position.x - startingPos.x, 2) + Mathf.Pow(transform.position.y - startingPos.y, 2)) >= maxDistance)
        {
           
            Debug.Log(Vector3.Distance(transform.position, startingPos));
            moveForce = -moveForce;
            if (spriteRenderer.flipX)
            {
                spriteRenderer.flipX = false;
            }
            else
            {
                spriteRenderer.flipX = true;
            }
            transform.position = new Vector2(transform.position.x + moveForce * 0.1f, transform.position.y);
            Debug.Log(moveForce);
        }
    }
}
