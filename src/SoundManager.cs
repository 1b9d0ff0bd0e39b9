using UnityEngine;

/// <summary>
/// Holds audio clips set in the Inspector; it plays nothing itself.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip walksound;
    public AudioClip jumpsound;
    public AudioClip winsound;
    public AudioClip hurtsound;
    public AudioClip deathsound;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
