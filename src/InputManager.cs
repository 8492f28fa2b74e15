/*
 * One global flag that modals turn off while open; figures ignore clicks while it is off.
 */
using UnityEngine;

public class InputManager 
{
    public static bool IsEnabled() 
    {
        return InputManager.Enabled;
    }

    public static void SetEnabled(bool value) 
    {
        InputManager.Enabled = value;
    }

    private static bool Enabled = true;
}
