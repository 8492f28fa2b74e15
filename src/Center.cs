/*
 * Tints the Image on the same GameObject, cached once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Center : MonoBehaviour
{
    private Image image;

    void Awake() {
        image = GetComponent<Image>();
    }

    public void SetColor(Color32 color) {
        image.color = color;
    }
}
