/*
 * Checks the fixed-capacity Array<T> by what foreach yields. Inserts succeed only while there is
 * room and at an index within the current count, and a middle insert shifts later items right.
 * Removal shifts items left. Indexes outside the stored range are refused by RemoveFrom and give
 * the default value from Get.
 */
using System.Collections.Generic;
using Xunit;

public class ArrayTests
{
    // What foreach gives.
    static List<T> Items<T>(Array<T> array)
    {
        List<T> items = new List<T>();
        foreach (T item in array)
        {
            items.Add(item);
        }
        return items;
    }

    [Fact]
    public void InsertsFillToCapacityAndShiftRight()
    {
        // With capacity 3, InsertAt(1, 1) on an empty array fails because index 1 is past count 0.
        // After 1 and 3 are added, InsertAt(2, 1) puts 2 at index 1 and moves 3 to index 2.
        Array<int> array = new Array<int>(3);
        Assert.False(array.InsertAt(1, 1));
        Assert.True(array.InsertAtEnd(1));
        Assert.True(array.InsertAtEnd(3));
        Assert.True(array.InsertAt(2, 1));
        Assert.Equal(new[] { 1, 2, 3 }, Items(array));
        Assert.False(array.InsertAtEnd(4));
        Assert.False(array.InsertAt(4, 0));
        Assert.Equal(new[] { 1, 2, 3 }, Items(array));
    }

    [Fact]
    public void RemoveShiftsLeftAndRefusesAnIndexOutOfRange()
    {
        Array<string> array = new Array<string>(4);
        array.InsertAtEnd("a");
        array.InsertAtEnd("b");
        array.InsertAtEnd("c");
        // With three items, index 3 equals the count and -1 is negative, so both are refused.
        Assert.False(array.RemoveFrom(3));
        Assert.False(array.RemoveFrom(-1));
        Assert.True(array.RemoveFrom(0));
        Assert.Equal(new[] { "b", "c" }, Items(array));
    }

    [Fact]
    public void ReadsStopAtCountAndGiveDefaultOutOfRange()
    {
        Array<string> array = new Array<string>(5);
        array.InsertAtEnd("a");
        Assert.Equal(new[] { "a" }, Items(array));
        // Both -1 and 5, the capacity, are out of range, so Get gives null, the default for
        // string.
        Assert.Null(array.Get(-1));
        Assert.Null(array.Get(5));
    }
}
