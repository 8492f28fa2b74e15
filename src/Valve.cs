/*
 * A clickable puzzle valve whose child pointers turn together by a fixed angle on each click, and
 * whose colour can be stepped through a list. Awake collects the child parts and aligns the colour
 * index with the colour set in the inspector. Start works out which Configs row matches the
 * pointers' current enabled states, so later config switching continues from that pattern. Clicks
 * animate the turn in small steps and ask the parent InputValves to check the solution once the
 * turn is done. GetCurrentPointersConfig turns the enabled pointers' angles into one bool per
 * possible direction for that check.
 */
using UnityEngine;
using UnityEngine.UI;

public class Valve : MonoBehaviour, Themed
{
    public float rotation = 45f;
    private Pointer[] pointers;
    
    public bool enableThreePointers;
    /// <summary>
    /// Rows are pointer patterns indexed by pointer position: pointer 0 is on in every row, row 1
    /// adds pointer 1, row 2 adds pointer 2, and row 3 adds both. SwitchConfig reaches row 3 only
    /// when enableThreePointers is set.
    /// </summary>
    private static readonly bool[][] Configs =
    {
        new[] {true, false, false, false},
        new[] {true, true, false, false},
        new[] {true, false, true, false},
        new[] {true, true, true, false}
    };

    private int currentConfigIdx;
        
    private Image image;
    private Center center;

    public ColorsEnum[] colors;
    public ColorsEnum color;
    private int currentColorIdx;

    private bool interactable = true;
    private InputValves inputValves;
    private StepsAnimation stepsAnimation;

    private void Awake()
    {
        pointers = GetComponentsInChildren<Pointer>();
        center = GetComponentInChildren<Center>();
        // With an empty list, color keeps its inspector value; if color is not in the list, the
        // index stays 0 and color becomes colors[0].
        if (colors.Length > 0)
        {
            for (var i = 0; i < colors.Length; i++)
            {
                if (colors[i] == color)
                {
                    currentColorIdx = i;
                    break;
                }
            }

            color = colors[currentColorIdx];
        }

        image = GetComponent<Image>();
        inputValves = GetComponentInParent<InputValves>();
        stepsAnimation = GetComponent<StepsAnimation>();
    }

    private void Start()
    {
        // Counts enabled pointers and notes whether any enabled pointer has an enabled neighbour,
        // treating the first and last pointers as neighbours so the ring wraps around.
        var enabledPointers = 0;
        var areOneNeighbor = false;
        for (var i = 0; i < pointers.Length; i++)
        {
            if (pointers[i].IsEnabled())
            {
                enabledPointers++;
                if (i == 0)
                {
                    if (pointers[1].IsEnabled() || pointers[pointers.Length - 1].IsEnabled())
                        areOneNeighbor = true;
                }
                else if (i == pointers.Length - 1)
                {
                    if (pointers[pointers.Length - 2].IsEnabled() || pointers[0].IsEnabled())
                        areOneNeighbor = true;
                }
                else if (pointers[i - 1].IsEnabled() || pointers[i + 1].IsEnabled())
                {
                    areOneNeighbor = true;
                }
            }
        }

        // For example, pointers 0 and 1 enabled gives two adjacent pointers and row 1, while
        // pointers 0 and 2 gives row 2. Zero enabled pointers falls through to row 2, and four
        // falls through to row 1.
        if (enabledPointers == 1)
            currentConfigIdx = 0;
        else if (enabledPointers == 3)
            currentConfigIdx = 3;
        else if (areOneNeighbor)
            currentConfigIdx = 1;
        else
            currentConfigIdx = 2;

        RefreshTheme();
    }

    private void OnMouseDown()
    {
        if (!interactable || !InputManager.IsEnabled())
            return;

        if (rotation == 90f)
            AudioManager.instance.ValveRotation90();
        else
            AudioManager.instance.ValveRotation45();
        
        // At 45 degrees this gives RoundToInt(3.51) = 4 steps of 11.25 degrees, and at 90 degrees
        // it gives 7 steps of about 12.86. Each step turns by rotation/steps, so all the steps
        // together add up to the full rotation.
        var steps = Mathf.RoundToInt(rotation * 0.078f);
        stepsAnimation.animate(() =>
        {
            foreach (var p in pointers)
            {
                p.transform.Rotate(0, 0,  -rotation/steps, Space.Self);
            }
        }, () =>
        {
            // The solution is checked only after the last step, when the pointers have reached
            // their final angle.
            inputValves.CheckSolution();
        }, steps, 0.01f);
    }

    private void OnMouseEnter()
    {
        if (interactable)
            MouseOn();
    }

    private void OnMouseExit()
    {
        // Resets the cursor even when the valve is not interactable.
        MouseOut();
    }

    public void RefreshTheme()
    {
        SetColor(ThemeColors.GetColor(color));
    }

    public void MouseOn()
    {
        Cursors.SetPointer();
    }

    public void MouseOut()
    {
        Cursors.SetDefault();
    }

    public void SwitchConfig(bool toUp)
    {
        // Without enableThreePointers the cycle is 0, 1, 2; with it, the cycle is 0 through 3.
        // Both directions wrap around at the ends.
        var maxCount = enableThreePointers ? Configs.Length : Configs.Length - 1;
        if (toUp)
            currentConfigIdx = (currentConfigIdx == maxCount - 1) ? 0 : currentConfigIdx + 1;
        else
            currentConfigIdx = (currentConfigIdx == 0) ? maxCount - 1 : currentConfigIdx - 1;
        for (var i = 0; i < pointers.Length; i++)
        {
            pointers[i].SetEnabled(Configs[currentConfigIdx][i]);
        }
    }

    public void SwitchColor(bool toUp)
    {
        if (toUp)
            currentColorIdx = (currentColorIdx == colors.Length - 1) ? 0 : currentColorIdx + 1;
        else
            currentColorIdx = (currentColorIdx == 0) ? colors.Length - 1 : currentColorIdx - 1;

        color = colors[currentColorIdx];
        SetColor(ThemeColors.GetColor(color));
    }

    /// <summary>
    /// Applies the same colour to the valve image, the center, and every pointer.
    /// </summary>
    public void SetColor(Color32 color)
    {
        image.color = color;
        center.SetColor(color);
        foreach (var p in pointers)
        {
            p.SetColor(color);
        }
    }

    public void SetInteractable(bool value)
    {
        // Disabling resets the cursor, because the pointer cursor set on mouse enter would
        // otherwise stay while the mouse is still over the valve.
        if (!value)
            Cursors.SetDefault();
        interactable = value;
    }

    public bool[] GetCurrentPointersConfig()
    {
        // Has one slot per direction the valve can point to: four slots (0, 90, 180, 270) for a
        // 90-degree valve and eight slots in 45-degree steps otherwise. Each enabled pointer sets
        // the slot for its angle, so two pointers at the same angle set a single slot.
        var config = new bool[rotation == 90f ? 4 : 8];
        for (var i = 0; i < pointers.Length; i++)
        {
            if (rotation == 90f)
            {
                if (pointers[i].IsEnabled())
                {
                    // Rounding removes float drift left by the repeated small rotations before the
                    // angle is compared with exact multiples; a full turn that rounds to 360 is 0.
                    var round = Mathf.Round(pointers[i].GetAngle()) % 360;
                    // Any angle that is not 0, 90 or 180 falls into the last slot, which stands
                    // for 270.
                    if (Mathf.Approximately(round, 0f))
                        config[0] = true;
                    else if (Mathf.Approximately(round, 90f))
                        config[1] = true;
                    else if (Mathf.Approximately(round, 180f))
                        config[2] = true;
                    else
                        config[3] = true;
                }
            }
            else
            {
                if (pointers[i].IsEnabled())
                {
                    var round = Mathf.Round(pointers[i].GetAngle()) % 360;
                    // An angle of 134.9998 rounds to 135 and sets slot 3; any angle not matched
                    // above falls into slot 7, which stands for 315.
                    if (Mathf.Approximately(round, 0f))
                        config[0] = true;
                    else if (Mathf.Approximately(round, 45f))
                        config[1] = true;
                    else if (Mathf.Approximately(round, 90f))
                        config[2] = true;
                    else if (Mathf.Approximately(round, 135f))
                        config[3] = true;
                    else if (Mathf.Approximately(round, 180f))
                        config[4] = true;
                    else if (Mathf.Approximately(round, 225f))
                        config[5] = true;
                    else if (Mathf.Approximately(round, 270f))
                        config[6] = true;
                    else
                        config[7] = true;
                }
            }
        }

        return config;
    }

    public ColorsEnum GetCurrentColor()
    {
        return color;
    }
}
