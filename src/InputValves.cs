/*
 * Lets the player cycle an input color through a fixed list with two child buttons, tinting its
 * Image with the matching theme color. Awake picks the starting index, wires the buttons and
 * caches the child ValvePanels and the MainCanvas. After each switch it checks the puzzle: once
 * every panel passes and the color fits, it locks the panels and finishes the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputValves : MonoBehaviour
{
    ValvePanel[] panels;
    public ColorsEnum[] colors;
    public ColorsEnum color;
    public ColorsEnum colorSolution;

    int currentColorIdx = 0;

    Image image;
    bool interactable = true;
    MainCanvas mainCanvas;

    private void Awake()
    {
        // If color is not in the list, the index stays 0 and color is reset to colors[0].
        if (colors.Length > 0)
        {
            for (int i = 0; i < colors.Length; i++)
            {
                if (colors[i] == color)
                {
                    currentColorIdx = i;
                    break;
                }
            }
            color = colors[currentColorIdx];
        }

        ShapedButton[] buttons = GetComponentsInChildren<ShapedButton>();
        foreach (ShapedButton btn in buttons)
        {
            if (btn.name.Equals("InputValvesBtn1"))
            {
                btn.PointerDown = delegate () { SwitchColor(true); };
            }
            else if (btn.name.Equals("InputValvesBtn2"))
            {
                btn.PointerDown = delegate () { SwitchColor(false); };
            }
        }

        image = GetComponent<Image>();
        panels = GetComponentsInChildren<ValvePanel>();
        mainCanvas = (MainCanvas)FindObjectOfType(typeof(MainCanvas));
        

        SetColor(ThemeColors.GetColor(color));
    }

    public void SetColor(Color32 color)
    {
        // With no colors listed, the Image keeps its own color.
        if (colors.Length == 0)
        {
            return;
        }
        image.color = color;
    }

    public void SwitchColor(bool toUp)
    {

        if (!interactable || !InputManager.IsEnabled())
        {
            return;
        }

        AudioManager.instance.ColorSwitch();

        if (toUp)
        {
            // The index wraps at both ends: with three colors, going up from 2 gives 0, and going
            // down from 0 gives 2.
            currentColorIdx = currentColorIdx == colors.Length - 1 ? 0 : currentColorIdx + 1;
        }
        else
        {
            currentColorIdx = currentColorIdx == 0 ? colors.Length - 1 : currentColorIdx - 1;
        }

        color = colors[currentColorIdx];
        SetColor(ThemeColors.GetColor(color));

        CheckSolution();
    }

    public void CheckSolution()
    {
        foreach (ValvePanel panel in panels)
        {
            // A single unsolved panel ends the check early, and everything stays interactable.
            if (!panel.CheckSolution())
            {
                return;
            }
        }
        // UNSET means any input color counts as correct.
        if (colorSolution == ColorsEnum.UNSET || colorSolution == color)
        {
            foreach (ValvePanel panel in panels)
            {
                panel.SetInteractable(false);
            }
            // Cleared so that later button presses are ignored.
            interactable = false;
            mainCanvas.LevelFinished();
        }
    }
}
