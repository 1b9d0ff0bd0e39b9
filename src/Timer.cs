using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public float timer;
    float seconds;
    float minutes;
    private Text text;
    void Start()
    {
        timer = SavePlayerStats.timer;
        text = gameObject.GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // 125.5 seconds gives (125.5 - 5.5) / 60 = 2 minutes and Floor(5.5) = 5 seconds.
        minutes = (timer - (timer % 60)) / 60; //Get wholenumber
        seconds = Mathf.Floor(timer % 60); //Get whole seconds

        // Seconds are not zero-padded, so 2:05 shows as 2:5.
        text.text = ("Time: " + minutes.ToString() + ":" + seconds.ToString());
    }
}
