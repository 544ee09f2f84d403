/*
 * Copies a Vector2's x and y into plain float fields and rebuilds a Vector2 from them.
 */
using System;
using UnityEngine;

public struct Vector2Serializable
{
    public float x;
    public float y;

    public Vector2Serializable(Vector2 input)
    {
        x = input.x;
        y = input.y;
    }

    public static Vector2 Convert(Vector2Serializable input)
    {
        return new Vector2(input.x, input.y);
    }
}
