/*
 * Opening story scene that appends three lines to myTexts after the base preparation and shows the
 * entry at index 0.
 */
using UnityEngine;

public class Level1StartScene : StartSceneController
{
    public override void PrepareStart()
    {
        base.PrepareStart();

        myTexts.InsertAtEnd("On a age where the elevators are often occupied...");
        myTexts.InsertAtEnd("You need to go to your class at the 7th floor, but");
        myTexts.InsertAtEnd("YOU ARE LATE!");
        mainText.text = myTexts.Get(0);
    }
}
