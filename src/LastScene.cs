/*
 * Closing story scene that runs the base preparation, appends five lines to myTexts, shows the
 * entry at index 0 in mainText and sets lastScene.
 */
using UnityEngine;

public class LastScene : StartSceneController
{
    public override void PrepareStart()
    {
        base.PrepareStart();

        myTexts.InsertAtEnd("You did it! You reached the 7th floor just in time!");
        myTexts.InsertAtEnd("You don't feel your legs and you can barely breath, but you did it!");
        myTexts.InsertAtEnd("You ear a notification from discord, it's your class mate.");
        myTexts.InsertAtEnd("-Hey where are you? The class is on the 2th floor!");
        myTexts.InsertAtEnd("YOU ARE LATE!");
        mainText.text = myTexts.Get(0);
        lastScene = true;
    }
}
