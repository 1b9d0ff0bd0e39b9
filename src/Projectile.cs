/*
 * Enemy bullet that removes itself after bulletlifeTime seconds or when it hits the player or an
 * enemy. Hitting the player calls Death, which costs a life unless the player is immortal.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float bulletlifeTime = 2f;
    public int rangedSlimeAttack = 5;
    private PlayerMovement2 player;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, bulletlifeTime);
        player = FindObjectOfType<PlayerMovement2>();

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
            player.Death();
            Debug.Log("Bullet destroyed");

        }
        if (collision.gameObject.tag == "Enemy")
        {
            Destroy(this.gameObject);
        }

    }
}
