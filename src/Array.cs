/*
 * Fixed-capacity list over a backing array. count tracks how many leading slots are in use, and
 * inserts and removes shift elements so the items stay contiguous from index 0. Enumeration yields
 * only those count items. Failures return false or default(T) instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class Array<T>
{
    private T[] data;
    private int count;

    /// <summary>
    /// Returns the capacity given to the constructor, not the number of stored items.
    /// </summary>
    public int Length
    {
        get { return data.Length; }
    }

    public T Get(int index)
    {
        // Reads at or past count return default(T) even when capacity remains, for example null
        // for reference types.
        if (index < 0 || index >= count)
        {
            return default(T);
        }

        return data[index];
    }

    public bool InsertAtEnd(T value)
    {
        if (count < data.Length)
        {
            data[count] = value;
            count++;
            return true;
        }

        return false;
    }

    public bool InsertAt(T value, int index)
    {
        // Index may equal count, which appends, but may not exceed it; a full array rejects every
        // insert.
        if (index < 0 || index > count || count >= data.Length)
        {
            return false;
        }

        if (index == count)
        {
            data[count] = value;
            count++;
            return true;
        }

        // Shifts from the end backwards so nothing is overwritten before it moves; e.g. count 3,
        // index 1: count becomes 4, slot 3 takes slot 2, slot 2 takes slot 1, then slot 1 takes
        // value.
        count++;
        for (int i = count - 1; i > index; i--)
        {
            data[i] = data[i - 1];
        }
        data[index] = value;
        return true;

    }

    public bool RemoveFrom(int index)
    {
        if (index < 0 || index >= count)
        {
            return false;
        }

        // Later items move left over the removed slot; the old last slot keeps its reference but
        // lies outside count.
        for (int i = index; i < count - 1; i++)
        {
            data[i] = data[i + 1];
        }
        count--;


        return true;
    }
    
    public Array(int length)
    {
        data = new T[length];
        count = 0;
    }


    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < count; i++)
        {
            yield return data[i];
        }
    }
}
