using UnityEngine;

public class StaticCameraController : MonoBehaviour
{
    Transform player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after the player has moved this frame. The camera keeps its own z.
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
