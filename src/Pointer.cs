/*
 * Lets callers show, hide and tint the Image on the same GameObject, and reads that object's z
 * rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pointer : MonoBehaviour
{
    private Image image;

    void Awake() {
        image = GetComponent<Image>();
    }

    public bool IsEnabled() {
        return image.enabled;
    }

    public void SetEnabled(bool value) {
        image.enabled = value;
    }

    public void SetColor(Color32 color) {
        image.color = color;
    }

    /// <summary>
    /// Unity returns this Euler angle in degrees, from 0 up to 360.
    /// </summary>
    public float GetAngle() {
        return transform.rotation.eulerAngles.z;
    }
}
