/*
 * Switches the mouse cursor between the system default and a pointer texture loaded once.
 */
using UnityEngine;

public class Cursors 
{
    /// <summary>
    /// Hotspot in texture pixels, marking the click point within the pointer image.
    /// </summary>
    public static readonly Vector2 CURSOR_OFFSET = new Vector2(11.0f, 3.5f);
    private static Texture2D pointer = Resources.Load<Texture2D>("cursor-pointer");

    public static void SetDefault() 
    {
        Cursor.SetCursor(null, Vector3.zero, CursorMode.Auto);
    }

    public static void SetPointer() 
    {
        Cursor.SetCursor(pointer, CURSOR_OFFSET, CursorMode.Auto);
    }
}
