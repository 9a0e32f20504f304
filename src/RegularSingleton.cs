/*
 * Keeps one T per closed generic type, created in the static constructor and returned by Instance.
 */
using System;

public class RegularSingleton<T> where T: class, new()
{
    private static readonly T instance;

    static RegularSingleton()
    {
        instance = (T) Activator.CreateInstance(typeof(T));
    }

    protected RegularSingleton()
    {
    }

    public static T Instance =>
        instance;
}
