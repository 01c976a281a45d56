/*
 * Plain holder pairing a cursor type with optional text and offset.
 */
using UnityEngine;

public class CursorData
{
    public CursorType type;
    public string text;
    public Vector2 offset;
    /// <summary>
    /// Only type is set here; text stays null and offset stays zero.
    /// </summary>
    public CursorData(CursorType type)
    {
        this.type = type;
    }
}
