using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject mainMenu;
    // Start is called before the first frame update
    void Start()
    {
        // Restores normal time after GameOver set timeScale to 0.
        Time.timeScale = 1;
    }

    public void exitbtn()
    {
       
        Application.Quit();

        Debug.Log("Closed");
    }

     public void playbtn()
     {
        SceneManager.LoadScene(1);
     }
}
