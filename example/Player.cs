/*
 * Plays the game from text commands on top of Engine. Start must run before Do: it resets the
 * engine, installs Scenes.Build as the scene builder and loads Home. Do splits each command into a
 * verb and an argument and routes it to a pointer, key, typing, control or printing step. It then
 * always runs the engine until idle, so the next command meets a settled scene. Click, Hover and
 * Set locate their object through Find, and the object under the pointer is kept across commands
 * so that exit events go out before enter events.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a player: starts the game at Home, then plays each action (a click,
/// a hover, a key, typing, setting a control, or a look at the screen) and runs frames until every
/// animation and Invoke has run.
/// </summary>
public static class Player
{
    /// <summary>
    /// Object under the simulated pointer, kept across commands and scene loads. After a load it
    /// may refer to a destroyed object, which Hover checks before using it.
    /// </summary>
    private static GameObject hovered;

    public static void Start()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene("Home");
        Engine.RunUntilIdle();
    }

    public static void Do(string action)
    {
        // A limit of 2 keeps spaces inside the argument: "set SoundSlider 0.5" gives the verb set
        // and the argument "SoundSlider 0.5". A bare verb gets an empty argument.
        string[] words = action.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Click(argument);
                break;
            case "hover":
                Hover(Find(argument));
                break;
            case "key":
                string[] keys = argument.Split(' ');
                // Takes one or two key names, as in "key LeftControl Z"; an unknown name makes
                // Enum.Parse throw.
                Input.Press(Enum.Parse<KeyCode>(keys[0]), keys.Length > 1 ? Enum.Parse<KeyCode>(keys[1]) : null);
                break;
            case "type":
                // The typed text replaces the field's whole text. Without a selected object
                // holding an enabled InputField, the text is dropped.
                GameObject selected = EventSystem.current.currentSelectedGameObject;
                InputField field = selected ? selected.GetComponent<InputField>() : null;
                if (field && field.enabled)
                {
                    field.text = argument;
                }
                break;
            case "set":
                // The value is the last word, so the path before it may itself contain spaces.
                Set(argument.Substring(0, argument.LastIndexOf(' ')), argument.Substring(argument.LastIndexOf(' ') + 1));
                break;
            case "show":
                foreach (GameObject root in Engine.Roots.ToList())
                {
                    Show(root.transform, 0);
                }
                break;
            default:
                Console.WriteLine("unknown action: " + action);
                break;
        }
        Engine.RunUntilIdle();
    }

    /// <summary>
    /// The first object of that name, or Parent/Name, that it or a child shows, as a raycast would
    /// find it.
    /// </summary>
    private static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in Engine.Roots.ToList())
        {
            foreach (Transform node in root.GetComponentsInChildren<Transform>())
            {
                // "Name" matches any node so named, and "Parent/Name" also needs the direct
                // parent's name; with more segments only the first and last are compared. A node
                // counts only if it or something below it has an enabled Graphic. The first match
                // in root order and GetComponentsInChildren order wins, so
                // "SettingsModal/CloseBtn" is needed to tell that CloseBtn from the others.
                bool named = node.name == names[names.Length - 1] && (names.Length == 1 || (node.parent && node.parent.name == names[0]));
                if (named && node.GetComponentsInChildren<Graphic>().Any(graphic => graphic.enabled))
                {
                    return node.gameObject;
                }
            }
        }
        Console.WriteLine("nothing shown is named " + path);
        return null;
    }

    private static void Click(string path)
    {
        GameObject target = Find(path);
        if (target)
        {
            // The pointer enters first, as a real mouse would, then gets down, OnMouseDown and
            // click in that order; no pointer-up is sent.
            Hover(target);
            Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(new PointerEventData(EventSystem.current)));
            target.SendMessage("OnMouseDown");
            Send<IPointerClickHandler>(target, handler => handler.OnPointerClick(new PointerEventData(EventSystem.current)));
        }
    }

    /// <summary>
    /// The pointer leaves the object it was over, if that is still in the scene, and enters target.
    /// </summary>
    private static void Hover(GameObject target)
    {
        // Hovering the object already hovered sends nothing, so an enter is not repeated.
        if (!target || target == hovered)
        {
            return;
        }
        if (hovered && Engine.IsLive(hovered))
        {
            Send<IPointerExitHandler>(hovered, handler => handler.OnPointerExit(new PointerEventData(EventSystem.current)));
            hovered.SendMessage("OnMouseExit");
        }
        hovered = target;
        Send<IPointerEnterHandler>(target, handler => handler.OnPointerEnter(new PointerEventData(EventSystem.current)));
        target.SendMessage("OnMouseEnter");
    }

    /// <summary>
    /// Events reach enabled components only, as in Unity.
    /// </summary>
    private static void Send<T>(GameObject target, Action<T> send)
    {
        foreach (T handler in target.GetComponents<T>())
        {
            // Handlers that are not Behaviours always receive the event.
            if (!(handler is Behaviour behaviour) || behaviour.enabled)
            {
                send(handler);
            }
        }
    }

    private static void Set(string path, string value)
    {
        GameObject target = Find(path);
        Selectable control = target ? target.GetComponent<Selectable>() : null;
        // A missing, disabled or non-interactable control is left unchanged.
        if (!control || !control.enabled || !control.IsInteractable())
        {
            return;
        }
        if (control is Slider slider)
        {
            // Invariant culture makes "0.5" parse the same on every machine. Setting the value
            // runs the listeners that Scenes wires to the modals.
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else if (control is Dropdown dropdown)
        {
            dropdown.value = int.Parse(value);
        }
        else if (control is Toggle toggle)
        {
            toggle.isOn = bool.Parse(value);
        }
    }

    /// <summary>
    /// Prints each shown Image, Text and SpriteRenderer by its object's name, indented by depth.
    /// </summary>
    private static void Show(Transform node, int depth)
    {
        Behaviour[] shown = node.gameObject.GetComponents<Behaviour>().Where(b => b.enabled && (b is Graphic || b is SpriteRenderer)).ToArray();
        // A node with nothing drawn of its own but an enabled Graphic below it prints only its
        // name, as a heading for its children.
        if (shown.Length == 0 && node.GetComponentsInChildren<Graphic>().Any(graphic => graphic.enabled))
        {
            Console.WriteLine(new string(' ', depth * 2) + node.name);
        }
        foreach (Behaviour part in shown)
        {
            string line = new string(' ', depth * 2) + node.name + ":";
            if (part is Text text)
            {
                line += " \"" + text.text + "\" " + text.color;
            }
            else if (part is Image image)
            {
                line += " image " + image.sprite?.name + " " + image.color;
            }
            else if (part is SpriteRenderer renderer)
            {
                line += " sprite " + renderer.sprite?.name;
            }
            // Uses the world z angle, rounded. Both 0 and 360 count as unturned, so a Pointer3
            // built with a half turn prints "turned 180".
            float angle = Mathf.Round(node.eulerAngles.z);
            Console.WriteLine(angle == 0 || angle == 360 ? line : line + " turned " + angle);
        }
        for (int i = 0; i < node.childCount; i++)
        {
            Show(node.GetChild(i), depth + 1);
        }
    }
}
