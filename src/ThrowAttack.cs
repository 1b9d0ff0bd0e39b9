/*
 * Ranged enemy that fires at the player whenever it is within range and ready. A readiness flag
 * gates each shot, and CanAttack sets it after 2 seconds of waiting. Firing clears the flag and
 * starts a one-second window during which the Attacking animation plays.
 */
using UnityEngine;

public class ThrowAttack : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float bulletOffset = 0.1f;
    public float bulletSpeed = 3f;
    public float bulletCooldownTime = 0.8f;
    private GameObject target;
    public float range = 10f;
    private Animator anim;
    private float bulletShootTimer;
    private float waitNextAttackTimer;
    public float timer;
    private bool arrowReady;

    // Start is called before the first frame update

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        CanAttack();
        
        if (Vector3.Distance(transform.position, target.transform.position) <= range && arrowReady)
        {
            // Restarting the window on each shot keeps Attacking true for a full second after it.
            timer = 1f;
            CreateBullet();
        }

        if (timer > 0)
        {
            timer -= Time.deltaTime;
            anim.SetBool("Attacking", true);

        }

        else
        {
            anim.SetBool("Attacking", false);
        }


    }
    /// <summary>
    /// Time accumulates only while not ready. At 2 seconds the flag is set and the wait restarts
    /// from 0, so shots come at least 2 seconds apart unless animFireArrow sets the flag sooner.
    /// </summary>
    public void CanAttack()
    {
        if (arrowReady == false)
        {
            waitNextAttackTimer += Time.deltaTime;
            if (waitNextAttackTimer >= 2f)
            {
                arrowReady = true;
                waitNextAttackTimer = 0;
            }
            
        }
    }

    public void CreateBullet()
    {
        Vector3 direction = (target.transform.position - transform.position);
        // Atan2 gives the angle toward the player in degrees, then 180 is added; e.g. a target
        // straight to the right gives 0 + 180 = 180.
        float rotationAngle = (Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg) + 180;


        // Spawns bulletOffset along the aim direction plus 0.3 up. Velocity is set directly from
        // the normalized direction, so the speed is bulletSpeed whatever the distance.
        GameObject bullet = Instantiate(bulletPrefab, transform.position + (direction.normalized * bulletOffset)+ new Vector3(0, 0.3f, 0), Quaternion.Euler(0, 0, rotationAngle));
        Debug.Log("bullet created");
        bullet.GetComponent<Rigidbody2D>().velocity = direction.normalized * bulletSpeed;
        bulletShootTimer = bulletCooldownTime;
        arrowReady = false;
    }

    /// <summary>
    /// Sets readiness when passed the message ArrowReady and ignores any other message.
    /// </summary>
    public void animFireArrow(string message)
    {
        if (message.Equals("ArrowReady"))
        {
            arrowReady = true;
        }
    }
}
