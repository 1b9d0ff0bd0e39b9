/*
 * Story scene that appends five lines to myTexts after the base preparation and shows the entry at
 * index 0 in mainText.
 */
using UnityEngine;

public class Level3SceneStarter : StartSceneController
{
    public override void PrepareStart()
    {
        base.PrepareStart();

        myTexts.InsertAtEnd("You reached the 6th floor.");
        myTexts.InsertAtEnd("You feel like you've been hit by a truck");
        myTexts.InsertAtEnd("You have death wishes for the ones that didn't let you pass");
        myTexts.InsertAtEnd("You want to stop and rest a bit, BUT");
        myTexts.InsertAtEnd("YOU ARE LATE!");
        mainText.text = myTexts.Get(0);
    }
}
