/*
 * Connects the first two ShapedButton children to step the child rotatable figure's sprite forward
 * and back.
 */
using UnityEngine;

public class FigurePanel : MonoBehaviour
{
    RotatableFigure figure;

    void Awake()
    {
        this.figure = this.GetComponentInChildren<RotatableFigure>();
        // Hierarchy order decides which button steps forward; the panel needs at least two.
        this.GetComponentsInChildren<ShapedButton>()[0].PointerDown = delegate 
        {
            this.figure.SwitchImage(true);
        };

        this.GetComponentsInChildren<ShapedButton>()[1].PointerDown = delegate 
        {
            this.figure.SwitchImage(false);
        };
    }
}
