/*
 * Holds a serializable pair of values of one type, named x and y.
 */
using UnityEngine;

[System.Serializable]
public struct Duple<T>
{
    public T x;
    public T y;

    public Duple(T _x, T _y)
    {
        x = _x;
        y = _y;
    }
}
