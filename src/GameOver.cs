/*
 * Each frame checks the player's life count, and the first time it reads zero shows the game-over
 * menu, freezes game time and pauses the world audio; GoMainMenu loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    private PlayerMovement2 player;
    public bool gameOver;
    [SerializeField] GameObject gameOverMenu;
    public AudioSource worldAudio;
    public GameObject mainMenuButton;
    public GameObject gameOverMenuText;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerMovement2>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player.lifes == 0 && !gameOver)
        {
            ActivateGameOver();
            worldAudio.Pause();
        }
        
        
    }

    void ActivateGameOver()
    {
        gameOverMenu.SetActive(true);

        // A timeScale of 0 halts physics and time-scaled updates, and gameOver stops this from
        // running again.
        Time.timeScale = 0f;
        gameOver = true;
    }

    public void GoMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
