/*
 * Returns a new array one longer than the input, with the input's elements copied in order and the
 * item in the last slot.
 */
using UnityEngine;

public static class ArrayHelper 
{
    public static T[] AddItemToArray<T>(T[] array, T item)
    {
        T[] aux = new T[array.Length + 1];
        for (int i = 0; i < aux.Length; i++)
        {
            if (i == array.Length)
            {
                aux.SetValue(item, i);
            }
            else
            {
                aux.SetValue(array.GetValue(i), i);
            }
        }
        return aux;
    }
}
