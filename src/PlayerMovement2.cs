/*
 * Drives the player: reads input for running, jumping and two toggles, and senses ground, walls,
 * enemies and the goal with short raycasts from the collider's bottom corners. It also handles
 * contact with enemies, checkpoints, the goal and hazards. SavePlayerStats is static state that
 * survives scene loads, carrying lives, the life cap, remaining time and the level index from one
 * level to the next. Start reads it, and the win, death and timeout paths write or reset it. Lives
 * appear as icons held in an Array that CreateLifes fills and Death trims from the end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Static fields belong to the process, not a scene, so they persist through
/// SceneManager.LoadScene; the initial values match the reset values used when the game is lost.
/// </summary>
public static class SavePlayerStats
{
    /// <summary>
    /// Used directly as a scene build index when reloading or advancing, so level N has to sit at
    /// build index N.
    /// </summary>
    public static int currentLevel = 1;
    public static int lives = 3;
    public static int maxlifes = 3;
    /// <summary>
    /// Seconds left, copied from the Timer on a win and on each hit.
    /// </summary>
    public static float timer = 300f;
    public static bool running = false;
}

public class PlayerMovement2 : MonoBehaviour
{
    Rigidbody2D rb;
    public int maxLifes = 3;
    public int lifes = 3;
    /// <summary>
    /// One icon per life. Start sizes it to the carried-over lives, and LifeBoost replaces it with a
    /// larger one when lives increase.
    /// </summary>
    public Array<GameObject> myLifes = new Array<GameObject>(3);

    #region Inputs

    // Variables
    public float moveForce;
    /// <summary>
    /// Impulse applied once per jump; JumpBoost scales it and a DeathPoint resets it to 4.
    /// </summary>
    public float jumpForce;
    /// <summary>
    /// Half the collider height plus 0.01, so the foot rays start just below the player's own
    /// collider.
    /// </summary>
    private float feetOffset;
    /// <summary>
    /// Half the collider width, placing the rays at the bottom-left and bottom-right corners.
    /// </summary>
    private float feetOffsetSides;
    private SpriteRenderer spriteRenderer;
    private Collider2D collider2D;
    /// <summary>
    /// 0 when a jump may start. A jump sets it to 1, and it clears only on the ground with the jump
    /// axis at zero, so holding jump does not repeat jumps.
    /// </summary>
    int jumpCount;

    #endregion

    [SerializeField] AudioSource jumpSound;
    [SerializeField] AudioSource deathSound;
    [SerializeField] AudioSource winSound;
    [SerializeField] AudioSource hurtSound;

    private Animator animator;

    //VictoryMenu
    public GameObject winPrefab;
    public GameObject canvas;
    private float timer;
    private GameObject winning;
    /// <summary>
    /// Respawn point after falling below y -5, set by touching a CheckPoint.
    /// </summary>
    public Vector2 deathPostion;

    //Lifes
    public GameObject lifePrefab;
    public void CreateLifes()
    {
        for (int i = 0; i <= lifes - 1; i++)
        {
            GameObject life = Instantiate(lifePrefab, canvas.transform);
            // Icons sit 110 units apart at y -50: i = 0 lands at x 65, i = 1 at 175, i = 2 at 285.
            life.GetComponent<RectTransform>().anchoredPosition = new Vector3((110 * (i - 1)) + 175, -50, 0);
            // InsertAtEnd returns false once myLifes is full, so the array needs room for at least
            // lifes icons; Start and LifeBoost size it to exactly lifes.
            myLifes.InsertAtEnd(life);
        }
    }

    public void DestroyLifes()
    {
        // Only stored icons are enumerated, and the array keeps its references afterwards;
        // LifeBoost replaces it right after calling this.
        foreach (GameObject life in myLifes)
        {
            Destroy(life);
        }
    }

    //Immortality from boost
    public bool immortality = false;
    /// <summary>
    /// Seconds the damaged animation stays on; Update counts it down and sets Damaged to -1 once it
    /// is used up.
    /// </summary>
    float damageTime;

    //Win and loose
    private Timer displayTimer;
    /// <summary>
    /// Set when the last life is lost, so the DeathPoint handler skips reloading the level after
    /// scene 0 has been requested.
    /// </summary>
    bool dead = false;

    //Fly
    bool fly = false;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<BoxCollider2D>();
        animator = GetComponent<Animator>();

        spriteRenderer = GetComponent<SpriteRenderer>();

        #region LevelCollider

        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();

        // localScale converts the collider's local size to world units; e.g. size y 1 at scale 2
        // gives feetOffset 1.01.
        feetOffset = boxCollider.size.y * transform.localScale.y / 2 + 0.01f;
        feetOffsetSides = boxCollider.size.x * transform.localScale.x / 2;

        #endregion
        
        // Carried-over values from the previous level, or the defaults on the first one; the icon
        // array is sized to the current lives before CreateLifes fills it.
        lifes = SavePlayerStats.lives;
        maxLifes = SavePlayerStats.maxlifes;
        myLifes = new Array<GameObject>(lifes);

        //Lifes
        displayTimer = GameObject.FindGameObjectWithTag("Timer").GetComponent<Timer>();

        CreateLifes();
    }

    /// <summary>
    /// Casts 2-unit rays downward from both bottom corners against the Platform layer and reports
    /// ground when either hits within 0.1 units; a hit between 0.1 and 2 units away still counts as
    /// airborne.
    /// </summary>
    bool OnGround()
    {
        #region Collider
        Vector2 leftFoot = new Vector2(transform.position.x - feetOffsetSides, transform.position.y - feetOffset);
        Vector2 rightFoot = new Vector2(transform.position.x + feetOffsetSides, transform.position.y - feetOffset);

        RaycastHit2D leftHit = Physics2D.Raycast(leftFoot, Vector2.down, 2f, LayerMask.GetMask("Platform"));
        RaycastHit2D rightHit = Physics2D.Raycast(rightFoot, Vector2.down, 2f, LayerMask.GetMask("Platform"));

        Debug.DrawLine(leftFoot, leftFoot + (Vector2.down * 2f), Color.red);
        Debug.DrawLine(rightFoot, rightFoot + (Vector2.down * 2f), Color.red);

        if (leftHit.collider != null && leftHit.distance < 0.1f)
        {
            return true;
        }

        else if (rightHit.collider != null && rightHit.distance < 0.1f)
        {
            return true;
        }

        return false;
        #endregion
    }

    /// <summary>
    /// Same corner rays as OnGround but cast left, so a Platform collider within 0.1 units of
    /// either corner reads as a wall on the left.
    /// </summary>
    bool CheckLeft()
    {
        Vector2 leftFoot = new Vector2(transform.position.x - feetOffsetSides, transform.position.y - feetOffset);
        Vector2 rightFoot = new Vector2(transform.position.x + feetOffsetSides, transform.position.y - feetOffset);

        RaycastHit2D leftHit = Physics2D.Raycast(leftFoot, Vector2.left, 2f, LayerMask.GetMask("Platform"));
        RaycastHit2D rightHit = Physics2D.Raycast(rightFoot, Vector2.left, 2f, LayerMask.GetMask("Platform"));

        Debug.DrawLine(leftFoot, leftFoot + (Vector2.left * 2f), Color.red);
        Debug.DrawLine(rightFoot, rightFoot + (Vector2.left * 2f), Color.red);

        if (leftHit.collider != null && leftHit.distance < 0.1f)
        {
            return true;
        }

        else if (rightHit.collider != null && rightHit.distance < 0.1f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mirror of CheckLeft, casting right.
    /// </summary>
    bool CheckRight()
    {
        Vector2 leftFoot = new Vector2(transform.position.x - feetOffsetSides, transform.position.y - feetOffset);
        Vector2 rightFoot = new Vector2(transform.position.x + feetOffsetSides, transform.position.y - feetOffset);

        RaycastHit2D leftHit = Physics2D.Raycast(leftFoot, Vector2.right, 2f, LayerMask.GetMask("Platform"));
        RaycastHit2D rightHit = Physics2D.Raycast(rightFoot, Vector2.right, 2f, LayerMask.GetMask("Platform"));

        Debug.DrawLine(leftFoot, leftFoot + (Vector2.right * 2f), Color.red);
        Debug.DrawLine(rightFoot, rightFoot + (Vector2.right * 2f), Color.red);

        if (leftHit.collider != null && leftHit.distance < 0.1f)
        {
            return true;
        }

        else if (rightHit.collider != null && rightHit.distance < 0.1f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Like OnGround but with no layer mask, so any collider within 0.1 units below the feet
    /// counts, platforms included.
    /// </summary>
    bool OnEnemie()
    {
        #region Collider
        Vector2 leftFoot = new Vector2(transform.position.x - feetOffsetSides, transform.position.y - feetOffset);
        Vector2 rightFoot = new Vector2(transform.position.x + feetOffsetSides, transform.position.y - feetOffset);

        RaycastHit2D leftHit = Physics2D.Raycast(leftFoot, Vector2.down, 2f);
        RaycastHit2D rightHit = Physics2D.Raycast(rightFoot, Vector2.down, 2f);

        Debug.DrawLine(leftFoot, leftFoot + (Vector2.down * 2f), Color.red);
        Debug.DrawLine(rightFoot, rightFoot + (Vector2.down * 2f), Color.red);

        if (leftHit.collider != null && leftHit.distance < 0.1f)
        {
            return true;
        }

        else if (rightHit.collider != null && rightHit.distance < 0.1f)
        {
            return true;
        }

        return false;
        #endregion
    }

    /// <summary>
    /// Same downward corner test against the WinningPoint layer.
    /// </summary>
    bool Won()
    {
        #region Collider
        Vector2 leftFoot = new Vector2(transform.position.x - feetOffsetSides, transform.position.y - feetOffset);
        Vector2 rightFoot = new Vector2(transform.position.x + feetOffsetSides, transform.position.y - feetOffset);

        RaycastHit2D leftHit = Physics2D.Raycast(leftFoot, Vector2.down, 2f, LayerMask.GetMask("WinningPoint"));
        RaycastHit2D rightHit = Physics2D.Raycast(rightFoot, Vector2.down, 2f, LayerMask.GetMask("WinningPoint"));

        Debug.DrawLine(leftFoot, leftFoot + (Vector2.down * 2f), Color.red);
        Debug.DrawLine(rightFoot, rightFoot + (Vector2.down * 2f), Color.red);

        if (leftHit.collider != null && leftHit.distance < 0.1f)
        {
            return true;
        }

        else if (rightHit.collider != null && rightHit.distance < 0.1f)
        {
            return true;
        }

        return false;
        #endregion
    }

    // Update is called once per frame
    void Update()
    {
        // When the countdown reaches zero, the game is lost: the static stats reset as at zero
        // lives and scene index 0 loads.
        if (displayTimer.timer <= 0)
        {
            SavePlayerStats.running = false;
            SavePlayerStats.lives = 3;
            SavePlayerStats.maxlifes = 3;
            SavePlayerStats.timer = 300f;
            SavePlayerStats.currentLevel = 1;
            SceneManager.LoadScene(0);
        }

        // Counts down the hurt window set by Death; once it expires, Damaged is set to -1 every
        // frame.
        if (damageTime > 0)
        {
            damageTime -= Time.deltaTime;
        }
        if (damageTime <= 0)
        {
            animator.SetInteger("Damaged", -1);
        }

        #region Same level Again
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Reloads the current level with the saved stats as last written, so lives and time
            // carry over unchanged.
            SceneManager.LoadScene(SavePlayerStats.currentLevel);
        }
        #endregion

        #region Immortality

        if (Input.GetKeyDown(KeyCode.I))
        {
            if (immortality)
            {
                immortality = false;
                
            }

            else
            {
                immortality = true;
            }
            
        }
        #endregion

        #region Fly

        // F toggles flying, where vertical input drives vertical velocity at twice the move force.
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (fly)
            {
                fly = false;
            }

            else
            {
                fly = true;
            }
        }

        #endregion
    }

    private void FixedUpdate()
    {
        #region Inputs + Movement

        float xInput = Input.GetAxis("Horizontal");
        float yInput = Input.GetAxis("Vertical");
        float space = Input.GetAxis("Jump");

        // A and D only set the facing; horizontal movement comes from the Horizontal axis.
        if (Input.GetKey(KeyCode.A))
        {
            if (!spriteRenderer.flipX)
            {
                spriteRenderer.flipX = true;
            }
        }

        if (Input.GetKey(KeyCode.D))
        {
            if (spriteRenderer.flipX)
            {
                spriteRenderer.flipX = false;
            }
        }

        

        // Speed feeds the run animation only while there is horizontal input on the ground, and is
        // -1 otherwise.
        if (xInput != 0f && OnGround())
        {
            animator.SetFloat("Speed", Mathf.Abs(rb.velocity.x));
        }
        else
        {
            animator.SetFloat("Speed", -1);
        }

        // Next to a wall, input sets velocity only while grounded; in the air beside a wall the
        // velocity is left to physics.
        if (CheckLeft() || CheckRight())
        {
            if (OnGround())
            {
                if (!fly)
                {
                    rb.velocity = new Vector2(xInput * moveForce, rb.velocity.y);
                }
                else
                {
                    rb.velocity = new Vector2(xInput * moveForce, yInput * moveForce * 2f);
                }
                
            }
            
        }
        else
        {
            if (!fly)
            {
                rb.velocity = new Vector2(xInput * moveForce, rb.velocity.y);
            }
            else
            {
                rb.velocity = new Vector2(xInput * moveForce, yInput * moveForce * 2f);

            }
            
        }

        // A jump needs the ground, a positive jump axis and jumpCount 0.
        if (space > 0 && OnGround())
        {
            
            if (jumpCount == 0)
            {
                rb.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
                jumpCount += 1;
                jumpSound.Play();
            }
        }

        // Falling below y -5 costs a life and moves the player to deathPostion with zeroed
        // velocity.
        if (transform.position.y < -5)
        {
            Death();
            transform.position = deathPostion;
            rb.velocity = new Vector2(0, 0);
        }

        if (OnGround() && space == 0)
        {
            jumpCount = 0;
        }

        if (space > 0)
        {
            animator.SetFloat("Jump", 1);

        }
        if (space == 0 && OnGround())
        {
            animator.SetFloat("Jump", -1);
        }
        // Fall is 1 only while moving down in the air.
        if (rb.velocity.y < 0 && !OnGround())
        {
            animator.SetInteger("Fall", 1);

        }
        else
        {
            animator.SetInteger("Fall", -1);

        }



        #endregion
    }

    /// <summary>
    /// Enemy contact is split by the foot rays: airborne with something just below the feet
    /// destroys the enemy, while grounded with something below costs a life. Enemy contact that
    /// matches neither case does nothing here.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (OnGround() == false && OnEnemie() && collision.gameObject.tag == "Enemy")
        {
            Destroy(collision.gameObject);
        }

        if (OnEnemie() && OnGround() && collision.gameObject.tag == "Enemy")
        {
            Death();
        }

        else if (collision.gameObject.tag == "CheckPoint")
        {
            // The checkpoint becomes the respawn point and is removed so it triggers only once.
            deathPostion = collision.gameObject.transform.position;
            Destroy(collision.gameObject);
        }

        else if (collision.gameObject.tag == "WinPoint")
        {
            // Lives, cap and remaining time are saved before the index advances and the next level
            // loads.
            SavePlayerStats.maxlifes = maxLifes;
            SavePlayerStats.lives = lifes;
            SavePlayerStats.currentLevel += 1;
            Debug.Log(SavePlayerStats.currentLevel);
            SavePlayerStats.running = false;
            SavePlayerStats.timer = displayTimer.timer;
            winSound.Play();
            SceneManager.LoadScene(SavePlayerStats.currentLevel);
        }

        else if (collision.gameObject.tag == "DeathPoint")
        {
            // Costs a life, shows damage, resets move force to 2 and jump force to 4, then reloads
            // the level unless this death ended the game.
            Death();
            animator.SetInteger("Damaged", 1);
            moveForce = 2f;
            jumpForce = 4f;
            if (dead == false)
            {
                SceneManager.LoadScene(SavePlayerStats.currentLevel);
            }
        }
    }
    /// <summary>
    /// Removes one life unless immortal. At zero lives, the static stats reset to 3 lives, a cap of
    /// 3, 300 seconds and level 1, and scene 0 loads.
    /// </summary>
    public void Death()
    {
        if (!immortality)
        {
            animator.SetInteger("Damaged", 1);
            damageTime = 1;
           
            // Destroys the icon at index lifes - 1, the last one CreateLifes placed when the array
            // was sized to the life count.
            Destroy(myLifes.Get(lifes - 1));
            Debug.Log(lifes - 1);
            lifes -= 1;

            // Saved on every hit, so a reload through R or a DeathPoint resumes with the reduced
            // count.
            SavePlayerStats.lives = lifes;
            SavePlayerStats.maxlifes = maxLifes;
            SavePlayerStats.timer = displayTimer.timer;
            if (lifes <= 0)
            {
                //the game restarts when there are no lives left, the game is lost.
                Debug.Log("dead");
                SavePlayerStats.running = false;
                SavePlayerStats.lives = 3;
                SavePlayerStats.maxlifes = 3;
                SavePlayerStats.timer = 300f;
                SavePlayerStats.currentLevel = 1;
                dead = true;
                deathSound.Play();
                SceneManager.LoadScene(0);
            }
            // The hurt sound plays on every hit, the final one included.
            hurtSound.Play();
        }
    }
}
