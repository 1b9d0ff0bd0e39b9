using UnityEngine;

/// <summary>
/// Base for timed pickups. A subclass applies its change in Effect and undoes it in EndEffect, 10
/// seconds later.
/// </summary>
public class Boosts : MonoBehaviour
{
    public bool used = false;
    public float timer = 0;
    public PlayerMovement2 player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement2>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }

        if (used && timer <= 0)
        {
            EndEffect(); 
        }
    }

    public virtual void Effect()
    {
        // Moves the pickup off-screen instead of destroying it, so Update keeps counting down.
        transform.position = new Vector2(0, -100); 
        timer = 10f; 
    }

    public virtual void EndEffect()
    {
        Destroy(gameObject);
    }
}
