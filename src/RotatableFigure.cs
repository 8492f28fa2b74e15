/*
 * A figure that turns on click instead of cycling sprites. Each click rotates it by -90 degrees
 * around Z in seven animated steps, and the parent re-checks the puzzle once the turn ends. Its
 * solution needs both the sprite index and the final angle to match.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotatableFigure : Figure
{
    public List<int> rotationSolutions;

    private StepsAnimation stepsAnimation;

    /// <summary>
    /// This hides Figure.Awake, so base.Awake must run first to set the image and the parent
    /// reference.
    /// </summary>
    new void Awake()
    {
        base.Awake();
        this.stepsAnimation = this.GetComponent<StepsAnimation>();
    }

    protected override void OnMouseDown()
    {
        if (!GetInteractable() || !InputManager.IsEnabled())
        {
            return;
        }

        AudioManager.instance.FigureRotation();

        int steps = 7;

        this.stepsAnimation.animate(delegate
        {
            // Seven turns of -90/7 degrees add up to one quarter turn; the rounding in
            // CheckSolution absorbs the float error, so a value such as 89.9999 counts as 90.
            this.transform.Rotate(0, 0, -90.0f / steps, Space.Self);
        }, delegate 
        {
            this.inputFigure.CheckSolution();
        }, steps, 0.01f);
    }

    /// <summary>
    /// Rounded Z angle maps 0 (or a full turn that rounds to 360)→1, 90→2, 180→3 and anything
    /// else, usually 270, →4; both sprite and rotation must match.
    /// </summary>
    public override bool CheckSolution() 
    {
        int solution;

        if (Mathf.Round(this.transform.eulerAngles.z) % 360 == 0)
        {
            solution = 1;
        }
        else if (Mathf.Round(this.transform.eulerAngles.z) == 90)
        {
            solution = 2;
        }
        else if (Mathf.Round(this.transform.eulerAngles.z) == 180)
        {
            solution = 3;
        }
        else
        {
            solution = 4;
        }

        return base.CheckSolution() && this.rotationSolutions.Contains(solution);
    }
}
