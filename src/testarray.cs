/*
 * At startup, logs one read from an int array, then prints a string array after appends, after a
 * middle insert and after a removal.
 */
using UnityEngine;

public class testarray : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Array<int> testArray = new Array<int>(10);
        testArray.InsertAtEnd(1);
        testArray.InsertAtEnd(32);
        testArray.InsertAtEnd(76);
        testArray.InsertAtEnd(14);

        // Index 2 holds the third value inserted, 76.
        Debug.Log(testArray.Get(2));

        Array<string> anotherTest = new Array<string>(30);
        anotherTest.InsertAtEnd("Hello");
        anotherTest.InsertAtEnd("World");
        anotherTest.InsertAtEnd("Test");

        foreach(string item in anotherTest)
        {
            print(item);
        }

        // Inserting at 1 shifts World and Test right, giving Hello, NEW ITEM, World, Test; the
        // removal at 1 below restores Hello, World, Test.
        anotherTest.InsertAt("NEW ITEM", 1);

        foreach (string item in anotherTest)
        {
            print(item);
        }

        anotherTest.RemoveFrom(1);

        foreach (string item in anotherTest)
        {
            print(item);
        }

    }


}
