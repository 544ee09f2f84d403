using System;
using System.Collections;

/// <summary>
/// Small coroutine helpers.
/// </summary>
public static class Utils
{
    /// <summary>
    /// A coroutine that waits, a frame at a time, until the condition is true.
    /// </summary>
    public static IEnumerator WaitFor(Func<bool> condition)
    {
        while (!condition())
        {
            yield return null;
        }
    }
}
