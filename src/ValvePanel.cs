/*
 * Links a panel's buttons to one child valve and compares the valve's state with this panel's
 * solution. Awake binds the first two ShapedButtons to stepping the pointer configuration and,
 * when there are more than two, the third and fourth to stepping the colour. Each change plays a
 * sound, updates the valve and asks the parent InputValves to recheck. CheckSolution needs an
 * exact match of every direction slot, and also a colour match unless colorSolution is UNSET.
 */
using UnityEngine;

public class ValvePanel : MonoBehaviour
{
    /// <summary>
    /// CheckSolution reads one entry per slot of the valve's direction array, so four entries fit a
    /// 90-degree valve and a 45-degree valve needs eight.
    /// </summary>
    public bool[] pointersSolution = new bool[4];
    private Valve valve;
    
    public ColorsEnum colorSolution;

    private InputValves inputValves; 

    private bool interactable = true;
    private void Awake()
    {
        valve = GetComponentInChildren<Valve>();
        var buttons = GetComponentsInChildren<ShapedButton>();
        // The button roles follow the order GetComponentsInChildren returns: index 0 steps the
        // config up, 1 steps it down, 2 steps the colour up and 3 steps it down.
        if (buttons.Length != 0)
        {
            buttons[0].PointerDown = () =>
            {
                SwitchValveType(true);
            };
            buttons[1].PointerDown = () =>
            {
                SwitchValveType(false);
            };
        }
        
        if (buttons.Length > 2)
        {
            buttons[2].PointerDown = () =>
            {
                SwitchValveColor(true);
            };
            buttons[3].PointerDown = () =>
            {
                SwitchValveColor(false);
            };
        }
        
        inputValves = GetComponentInParent<InputValves>();
    }

    private void SwitchValveType(bool toUp)
    {
        if (!interactable || !InputManager.IsEnabled())
            return;
        AudioManager.instance.Switch();
        valve.SwitchConfig(toUp);
        inputValves.CheckSolution();
    }
    private void SwitchValveColor(bool toUp)
    {
        if (!interactable || !InputManager.IsEnabled())
            return;
        AudioManager.instance.ColorSwitch();
        valve.SwitchColor(toUp);
        inputValves.CheckSolution();
    }

    public bool CheckSolution()
    {
        var config = valve.GetCurrentPointersConfig();
        for (var i = 0; i < config.Length; i++)
        {
            if (pointersSolution[i] != config[i])
                return false;
        }

        // UNSET means any colour is accepted.
        return colorSolution == ColorsEnum.UNSET || colorSolution == valve.GetCurrentColor();
    }

    public void SetInteractable(bool value)
    {
        // Passed on to the valve so that clicks on the valve itself are also blocked.
        valve.SetInteractable(value);
        interactable = value;
    }
}
