/*
 * Story scene that appends three lines to myTexts after the base preparation and shows the entry
 * at index 0.
 */
using UnityEngine;

public class Level2StartScene : StartSceneController
{
    public override void PrepareStart()
    {
        base.PrepareStart();

        myTexts.InsertAtEnd("You reached the 3th floor.");
        myTexts.InsertAtEnd("You are starting to feel tired, but you have to keep on, BECAUSE");
        myTexts.InsertAtEnd("YOU ARE LATE!");
        mainText.text = myTexts.Get(0);
    }
}
