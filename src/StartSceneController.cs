/*
 * Plays a timed intro: a UI text fades in and out on a four-second cycle, showing the next line
 * after each fade-out, then gives control to the player. Pressing S, or SavePlayerStats.running
 * already being set, skips straight to that hand-off.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartSceneController : MonoBehaviour
{
    public Text mainText;
    public float timer;
    public bool show = true;
    public float transperency;
    int fadeStep = -1;
    
    public int maxI = 3;

    public int i;
    public Array<string> myTexts;

    public PlayerMovement2 player;
    public bool lastScene;
    public virtual void PrepareStart()
    {
        mainText = GameObject.Find("Text").GetComponent<Text>();
        timer = 4;
        myTexts = new Array<string>(maxI);
    }

    void Start()
    {
        PrepareStart();
    }

    void Update()
    {
        // The hand-off enables the player, seeds the Timer from SavePlayerStats.timer and destroys
        // this object; return stops the rest of this frame's code.
        if (Input.GetKeyDown(KeyCode.S) || SavePlayerStats.running )
        {
            player.enabled = true;
            GameObject.Find("Timer").GetComponent<Timer>().timer = SavePlayerStats.timer;
            SavePlayerStats.running = true;
            Destroy(gameObject);
            return;
        }
        if(timer > 0)
        {
            timer -= Time.deltaTime;
        }
        // Each time timer runs out, show flips and timer resets to 4, so text is shown for four
        // seconds and hidden for four.
        if(timer <= 0)
        {
            
            if (show == true)
            {
                show = false;
                timer = 4;
                Debug.Log(show);
            }
            else
            {
                show = true;
                timer = 4;
                Debug.Log(show);
                // Arms one line advance for when the fade-out has finished.
                fadeStep = 1;
            }
        }
        if(transperency < 1 && show == true)
        {
            mainText.color = new Color(255, 255, 255, transperency);
            transperency += 0.5f * Time.deltaTime;
        }

        if (transperency > 0 && show == false)
        {
            mainText.color = new Color(255, 255, 255, transperency);
            transperency -= 0.7f * Time.deltaTime;
        }
        // Fading out at 0.7 per second from 1 drops below 0.01 after about 1.4 seconds, inside the
        // four hidden seconds.
        if (transperency < 0.01 && fadeStep == 1)
        {
            if(i == maxI - 1 && lastScene == false)
            {
                Debug.Log(i);
                player.enabled = true;
                GameObject.Find("Timer").GetComponent<Timer>().timer = SavePlayerStats.timer;
                SavePlayerStats.running = true;
                Destroy(gameObject);
                return;
            }
              
                // Only the ending reads past its last line, where Get gives null.
                i++;
            mainText.text = myTexts.Get(i);
            if (lastScene == true && i == 4)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Die", true);
            }
                // Disarms the advance so each cycle moves on by one line only.
                fadeStep = 0;
        }
    }
}
