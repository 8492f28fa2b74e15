/*
 * Builds each scene in code when the engine asks for it by name. Every scene first gets the
 * camera, the background, the achievements manager and an event system. Then Home gets the menu
 * canvas and its modals, while a number gets a level canvas whose puzzle depends on that number.
 * Every object comes from Add, which creates a GameObject with its components and parents it, and
 * helpers such as Label, MenuItem, Slider and Checkbox stack Add calls into reusable pieces. The
 * builders fill the public fields that the game's scripts read and wire control events to their
 * handlers; the object names are what Player.Find searches for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the Home scene and the scenes of levels 1 to 60 in code, with the objects, names, fields
/// and event links that the game's scripts expect of a scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Name prefixes of the three level sets: tier 0 gives BegginerInfo and BegginerLevels, and
    /// tier t holds levels 20t+1 to 20t+20.
    /// </summary>
    private static readonly string[] Tiers = { "Begginer", "Intermediate", "Advanced" };

    /// <summary>
    /// Home builds the menu; any other name must be a level number, or int.Parse throws. In both
    /// cases the common objects are built first.
    /// </summary>
    public static void Build(string name)
    {
        // Add puts the listed components before T, so this object gets Camera and then MainCamera.
        Add<MainCamera>(null, "MainCamera", typeof(Camera));
        Background background = Add<Background>(null, "Background");
        Add<Image>(background.transform, "Effect");
        Add<Image>(background.transform, "Logo");
        Add<AchievementsManager>(null, "AchievementsManager");
        Add<EventSystem>(null, "EventSystem");

        if (name == "Home")
        {
            BuildHome();
        }
        else
        {
            BuildLevel(int.Parse(name));
        }
    }

    private static void BuildHome()
    {
        // Only the Home scene gets an AudioManager.
        AudioManager audio = Add<AudioManager>(null, "AudioManager", typeof(AudioSource));
        audio.GetComponent<AudioSource>().name = "Music";
        // There are two sources: the one added with the manager, and a separate Effects child
        // assigned as its effects source.
        audio.effectsAudioSource = Add<AudioSource>(audio.transform, "Effects");

        // StepsAnimation on the canvas gives its scripts stepped animations, which Player waits
        // out through the engine.
        HomeCanvas canvas = Add<HomeCanvas>(null, "HomeCanvas", typeof(StepsAnimation));
        Transform c = canvas.transform;
        canvas.progressPanel = BuildProgressPanel(c);
        canvas.homeMenuPanel = Add<HomeMenuPanel>(c, "HomeMenuPanel", typeof(Image));
        // Pairs of object name and label text, read two at a time, so NewGame is shown as "New
        // game"; six menu items in all.
        string[] items = { "Play", "Play", "NewGame", "New game", "LevelSelect", "Level select", "Settings", "Settings", "Credits", "Credits", "Exit", "Exit" };
        for (int i = 0; i < items.Length; i += 2)
        {
            MenuItem(canvas.homeMenuPanel.transform, items[i], items[i + 1]);
        }
        canvas.settingsModal = BuildSettings(c);
        canvas.levelSelectModal = BuildLevelSelect(c);

        CreditsModal credits = Add<CreditsModal>(c, "CreditsModal", typeof(Image));
        // Each modal's Overlay is its sibling under the canvas, not its child, and every modal
        // makes one, so several objects named Overlay coexist.
        credits.overlay = Add<Overlay>(c, "Overlay", typeof(Image));
        // No field holds the close button.
        Add<UIButton>(credits.transform, "CloseBtn", typeof(Image));
        credits.logo = Add<Image>(credits.transform, "Logo");
        credits.site = MenuItem(credits.transform, "Site", "Website");
        credits.steamPage = MenuItem(credits.transform, "SteamPage", "Steam page");
        // TextPattern sits beside the Text that Label returns, with its colour set to Reversed.
        credits.access = Label(credits.transform, "Access", "Made by the studio. Thanks for playing!").gameObject.AddComponent<TextPattern>();
        credits.access.color = ColorsEnum.Reversed;
        canvas.creditsModal = credits;

        ConfirmNewGameModal confirm = Add<ConfirmNewGameModal>(c, "ConfirmNewGameModal", typeof(Image));
        confirm.overlay = Add<Overlay>(c, "Overlay", typeof(Image));
        Add<UIButton>(confirm.transform, "CloseBtn", typeof(Image));
        Label(confirm.transform, "Question", "Start a new game? Your progress will be lost.");
        confirm.yes = MenuItem(confirm.transform, "Yes", "Yes");
        canvas.confirmNewGameModal = confirm;
    }

    private static void BuildLevel(int level)
    {
        MainCanvas canvas = Add<MainCanvas>(null, "MainCanvas", typeof(StepsAnimation));
        Transform c = canvas.transform;
        canvas.mainPanel = Add<Panel>(c, "Panel", typeof(Image));
        // The six puzzle kinds repeat over the levels: level 1 gives kind 0 (figures), level 6
        // kind 5 (text answers), level 7 kind 0 again and level 60 kind 5.
        string kind = BuildPuzzle(canvas.mainPanel.transform, (level - 1) % 6);
        canvas.currentLevel = Add<ThemedText>(c, "CurrentLevel", typeof(Text));
        canvas.progressPanel = BuildProgressPanel(c);
        canvas.nextBtn = Add<ThemedButton>(c, "NextBtn", typeof(Image));
        canvas.infoBtn = Add<ThemedButton>(c, "InfoBtn", typeof(Image));
        canvas.correctedIcon = Add<Image>(c, "CorrectedIcon");
        // Disabled at once, so the icon is neither printed by show nor found by Player until
        // something enables it.
        canvas.correctedIcon.enabled = false;
        canvas.finishedLevelIcon = Add<Image>(c, "FinishedLevelIcon");

        canvas.menuPanel = Add<MenuPanel>(c, "MenuPanel", typeof(Image));
        // No field holds these four menu buttons.
        foreach (string button in new[] { "MenuBtn", "LevelSelectBtn", "SettingsBtn", "ExitBtn" })
        {
            Add<UIButton>(canvas.menuPanel.transform, button, typeof(Image));
        }
        canvas.settingsModal = BuildSettings(c);
        canvas.levelSelectModal = BuildLevelSelect(c);

        InfoPanel info = Add<InfoPanel>(c, "InfoPanel", typeof(Image));
        info.overlay = Add<Overlay>(c, "Overlay", typeof(Image));
        Add<UIButton>(info.transform, "CloseBtn", typeof(Image));
        // Shows the level and its puzzle kind, for example "Level 8: rotatable figures".
        Label(info.transform, "Info", "Level " + level + ": " + kind);
        // Toggling AutoOpen, also through Player's set command, calls the info panel's SetAutoOpen
        // with the new state.
        Checkbox(info.transform, "AutoOpen", "Open after each level").onValueChanged.AddListener(info.SetAutoOpen);

        ProgressAlertPanel alert = Add<ProgressAlertPanel>(c, "ProgressAlertPanel", typeof(Image));
        alert.overlay = Add<Overlay>(c, "Overlay", typeof(Image));
        alert.canvas = canvas;
        Add<UIButton>(alert.transform, "CloseBtn", typeof(Image));
        alert.title = Label(alert.transform, "Title", "");
        alert.levelIcon = Add<Image>(alert.transform, "LevelIcon");
        alert.level = Label(alert.transform, "Level", "").gameObject.AddComponent<TextPattern>();
        alert.message = Label(alert.transform, "Message", "").gameObject.AddComponent<TextPattern>();
        alert.level.color = alert.message.color = ColorsEnum.Reversed;
        // The alert reuses the level renderers of the canvas's progress panel instead of building
        // its own.
        alert.intermediate = canvas.progressPanel.intermediate;
        alert.advanced = canvas.progressPanel.advanced;
        alert.genius = canvas.progressPanel.genius;
        canvas.progressAlertPanel = alert;
    }

    /// <summary>
    /// Builds the puzzle of that kind and gives its name; each kind has the solution that the
    /// README gives.
    /// </summary>
    private static string BuildPuzzle(Transform panel, int kind)
    {
        switch (kind)
        {
            case 0:
                // Figure1 is solved by 1 and Figure2 by 2; BuildFigure stores these numbers as
                // each figure's solution.
                Transform figures = Add<InputFigure>(panel, "InputFigure").transform;
                BuildFigure<Figure>(figures, "Figure1", 1);
                BuildFigure<Figure>(figures, "Figure2", 2);
                return "figures";
            case 1:
                Transform rotatables = Add<InputFigure>(panel, "InputFigure").transform;
                for (int i = 1; i <= 2; i++)
                {
                    Transform figurePanel = Add<FigurePanel>(rotatables, "FigurePanel" + i).transform;
                    // For i = 1 the figure's solution is 1 and its rotation solution 3; for i = 2
                    // they are 0 and 4.
                    RotatableFigure figure = BuildFigure<RotatableFigure>(figurePanel, "Figure", 2 - i, typeof(StepsAnimation));
                    figure.rotationSolutions = new List<int> { 2 + i };
                    Add<ShapedButton>(figurePanel, "Next", typeof(Image));
                    Add<ShapedButton>(figurePanel, "Previous", typeof(Image));
                }
                return "rotatable figures";
            case 2:
                InputColors colors = Add<InputColors>(panel, "InputColors");
                colors.solution = new[] { 1, 2 };
                // The first colour becomes the shape's own colour and the rest its list: Shape1 is
                // RED with RED, BLUE and YELLOW, and Shape2 is UNSET with GREEN and PURPLE.
                BuildShape(colors.transform, "Shape1", ColorsEnum.RED, ColorsEnum.RED, ColorsEnum.BLUE, ColorsEnum.YELLOW);
                BuildShape(colors.transform, "Shape2", ColorsEnum.UNSET, ColorsEnum.GREEN, ColorsEnum.PURPLE);
                Add<StaticFlagPart>(colors.transform, "FlagPart", typeof(Image)).color = ColorsEnum.CYAN;
                return "colours";
            case 3:
                InputLines lines = Add<InputLines>(panel, "InputLines");
                // Three entries, as many as the lines built below.
                lines.solution = new[] { false, true, false };
                for (int i = 1; i <= 3; i++)
                {
                    Add<SwitchableLine>(lines.transform, "Line" + i, typeof(Image));
                }
                return "lines";
            case 4:
                InputValves valves = Add<InputValves>(panel, "InputValves", typeof(Image));
                valves.colors = new[] { ColorsEnum.RED, ColorsEnum.BLUE };
                valves.color = ColorsEnum.RED;
                valves.colorSolution = ColorsEnum.BLUE;
                Add<ShapedButton>(valves.transform, "InputValvesBtn1", typeof(Image));
                Add<ShapedButton>(valves.transform, "InputValvesBtn2", typeof(Image));
                // Only a valve at exactly 90 degrees enables three pointers, so ValvePanel1 does
                // and ValvePanel2 does not. Their pointer solutions have four and eight entries.
                BuildValve(valves.transform, "ValvePanel1", 90f, new[] { true, false, false, false }, new[] { true, false, false, true }, ColorsEnum.UNSET);
                BuildValve(valves.transform, "ValvePanel2", 45f, new[] { true, false, true, false }, new[] { false, false, false, true, false, false, false, true }, ColorsEnum.GREEN);
                return "valves";
            default:
                InputFieldGroup group = Add<InputFieldGroup>(panel, "InputFieldGroup");
                group.solution = new[] { "7", "blue" };
                Label(group.transform, "Question", "3 + 4 = ?   The colour of a clear sky?");
                for (int i = 1; i <= 2; i++)
                {
                    InputField field = Add<InputField>(group.transform, "Answer" + i, typeof(Image));
                    // The field draws its text through a child Text named Text.
                    field.textComponent = Label(field.transform, "Text", "");
                }
                Add<SubmitButton>(group.transform, "Submit", typeof(Image));
                return "text answers";
        }
    }

    private static T BuildFigure<T>(Transform parent, string name, int solution, params Type[] more) where T : Figure
    {
        // Image comes first, then any extra types, then T, since Add appends T after the list.
        T figure = Add<T>(parent, name, more.Prepend(typeof(Image)).ToArray());
        // Each figure gets fresh sprites named circle, square and triangle, and starts on the
        // circle.
        figure.images = new[] { "circle", "square", "triangle" }.Select(sprite => new Sprite { name = sprite }).ToArray();
        figure.GetComponent<Image>().sprite = figure.images[0];
        figure.solution = solution;
        return figure;
    }

    private static void BuildShape(Transform parent, string name, ColorsEnum color, params ColorsEnum[] colors)
    {
        MultiColorShape shape = Add<MultiColorShape>(parent, name, typeof(Image));
        Add<Image>(shape.transform, "Image");
        shape.color = color;
        shape.colors = colors;
    }

    /// <summary>
    /// A valve with four pointers a quarter turn apart, those of shown true, in a panel whose
    /// buttons cycle its pointers and its colour.
    /// </summary>
    private static void BuildValve(Transform parent, string name, float rotation, bool[] shown, bool[] solution, ColorsEnum colorSolution)
    {
        // The panel itself has no Image; Find reaches it through the images of its buttons and
        // valve.
        ValvePanel panel = Add<ValvePanel>(parent, name);
        panel.pointersSolution = solution;
        panel.colorSolution = colorSolution;
        foreach (string button in new[] { "TypeNext", "TypePrevious", "ColorNext", "ColorPrevious" })
        {
            Add<ShapedButton>(panel.transform, button, typeof(Image));
        }
        Valve valve = Add<Valve>(panel.transform, "Valve", typeof(Image), typeof(StepsAnimation));
        valve.rotation = rotation;
        valve.enableThreePointers = rotation == 90f;
        valve.colors = new[] { ColorsEnum.RED, ColorsEnum.GREEN, ColorsEnum.BLUE };
        valve.color = ColorsEnum.RED;
        for (int i = 0; i < 4; i++)
        {
            Pointer pointer = Add<Pointer>(valve.transform, "Pointer" + (i + 1), typeof(Image));
            // Pointer i+1 is turned 90·i degrees: Pointer1 by 0, Pointer2 by 90, Pointer3 by 180
            // and Pointer4 by 270. A false entry in shown disables its image, so that pointer is
            // neither printed nor found.
            pointer.transform.Rotate(0, 0, 90 * i, Space.Self);
            pointer.GetComponent<Image>().enabled = shown[i];
        }
        Add<Center>(valve.transform, "Center", typeof(Image));
    }

    private static ProgressPanel BuildProgressPanel(Transform parent)
    {
        ProgressPanel panel = Add<ProgressPanel>(parent, "ProgressPanel");
        Transform p = panel.transform;
        panel.background = Add<Image>(p, "Background");
        panel.icon = Add<Image>(p, "Icon");
        panel.title = Label(p, "Title", "Progress");
        panel.label = Label(p, "Label", "");
        panel.percent = Label(p, "Percent", "");
        panel.bar = Add<ProgressBar>(p, "Bar");
        Add<Image>(panel.bar.transform, "Fill").rectTransform.sizeDelta = new Vector2(400, 20);
        // The objects are named beginnerIcon, intermediateIcon, advancedIcon and geniusIcon, each
        // with a sprite of the bare name.
        panel.begginer = Renderer(p, "beginner");
        panel.intermediate = Renderer(p, "intermediate");
        panel.advanced = Renderer(p, "advanced");
        panel.genius = Renderer(p, "genius");
        return panel;
    }

    private static SettingsModal BuildSettings(Transform parent)
    {
        SettingsModal modal = Add<SettingsModal>(parent, "SettingsModal", typeof(Image));
        modal.overlay = Add<Overlay>(parent, "Overlay", typeof(Image));
        Transform m = modal.transform;
        Add<UIButton>(m, "CloseBtn", typeof(Image));
        MuteButton(m, "SoundBtn", "sound");
        // Slider already set the value to 1 before this listener is added, so building calls no
        // volume setter.
        Slider(m, "SoundSlider").onValueChanged.AddListener(modal.SetSoundVolume);
        MuteButton(m, "MusicBtn", "music");
        Slider(m, "MusicSlider").onValueChanged.AddListener(modal.SetMusicVolume);
        Checkbox(m, "FullScreen", "Full screen").onValueChanged.AddListener(modal.SetFullScreenMode);
        Dropdown(m, "ResolutionDropdown").onValueChanged.AddListener(modal.SetResolution);
        Dropdown theme = Dropdown(m, "ThemeDropdown");
        // Option 0 is Light and 1 is Dark, matching the Idx of ThemeManager's themes.
        theme.AddOptions(new List<string> { "Light", "Dark" });
        theme.onValueChanged.AddListener(modal.SetTheme);
        return modal;
    }

    private static LevelSelectModal BuildLevelSelect(Transform parent)
    {
        LevelSelectModal modal = Add<LevelSelectModal>(parent, "LevelSelectModal", typeof(Image));
        modal.overlay = Add<Overlay>(parent, "Overlay", typeof(Image));
        Transform m = modal.transform;
        Add<UIButton>(m, "CloseBtn", typeof(Image));
        // Display names come from LevelManager, while object names come from Tiers.
        string[] names = { LevelManager.BegginerName, LevelManager.IntermediateName, LevelManager.AdvancedName };
        for (int tier = 0; tier < 3; tier++)
        {
            Transform info = Add<LevelSetInfo>(m, Tiers[tier] + "Info").transform;
            Add<Image>(info, "LevelIcon");
            Label(info, "LevelName", names[tier]);
            Add<Image>(info, "FinishedIcon");
            Label(Add<Image>(info, "PercentRequiredLabel").transform, "PercentRequired", "");

            LevelSetPanel panel = Add<LevelSetPanel>(m, Tiers[tier] + "Levels", typeof(Image));
            panel.padlockIcon = Add<Image>(panel.transform, "Padlock");
            panel.detail = Add<Image>(panel.transform, "Detail");
            // Tier 1, for example, builds Level21 to Level40.
            for (int level = tier * 20 + 1; level <= tier * 20 + 20; level++)
            {
                Transform button = Add<LevelSelectButton>(panel.transform, "Level" + level, typeof(Image)).transform;
                Label(button, "Level", level.ToString());
                Add<Image>(button, "FinishedIcon");
                Add<Image>(button, "Border");
            }
        }
        return modal;
    }

    /// <summary>
    /// A menu item is a HomeMenuItem with its own StepsAnimation and a child Text named Label that
    /// shows the given text.
    /// </summary>
    private static HomeMenuItem MenuItem(Transform parent, string name, string text)
    {
        HomeMenuItem item = Add<HomeMenuItem>(parent, name, typeof(StepsAnimation));
        Label(item.transform, "Label", text);
        return item;
    }

    private static void MuteButton(Transform parent, string name, string sprite)
    {
        UIButton button = Add<UIButton>(parent, name, typeof(Image));
        // For "sound" the sprites are sound-on and sound-off, and the button starts on sound-on.
        button.defaultImage = new Sprite { name = sprite + "-on" };
        button.togglebleImage = new Sprite { name = sprite + "-off" };
        button.DisplayDefaultImage();
    }

    private static Slider Slider(Transform parent, string name)
    {
        // UISlider is added before Slider on the same object. That object has no Image of its own,
        // so Find accepts it through its Fill and Handle images.
        Slider slider = Add<Slider>(parent, name, typeof(UISlider));
        Add<Image>(slider.transform, "Fill");
        Add<Image>(slider.transform, "Handle");
        slider.value = 1;
        return slider;
    }

    private static Toggle Checkbox(Transform parent, string name, string text)
    {
        Toggle toggle = Add<Toggle>(parent, name, typeof(Checkbox));
        Label(toggle.transform, "Label", text);
        toggle.graphic = Add<Image>(toggle.transform, "Checkmark");
        // Alpha 0 leaves the checkmark invisible while its Image stays enabled.
        toggle.graphic.color = new Color32(255, 255, 255, 0);
        return toggle;
    }

    private static Dropdown Dropdown(Transform parent, string name)
    {
        // The dropdown shows its caption through a child Text named Label.
        Dropdown dropdown = Add<Dropdown>(parent, name, typeof(Image), typeof(UIDropdown));
        dropdown.captionText = Label(dropdown.transform, "Label", "");
        return dropdown;
    }

    private static SpriteRenderer Renderer(Transform parent, string sprite)
    {
        SpriteRenderer renderer = Add<SpriteRenderer>(parent, sprite + "Icon");
        renderer.sprite = new Sprite { name = sprite };
        return renderer;
    }

    private static Text Label(Transform parent, string name, string text)
    {
        Text label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A new object under parent (a root where parent is null) holding the given components and T,
    /// in that order.
    /// </summary>
    private static T Add<T>(Transform parent, string name, params Type[] components) where T : Component
    {
        GameObject node = new GameObject(name, components.Append(typeof(T)).ToArray());
        // A null parent leaves the object at the scene root, as the canvases and managers are.
        if (parent != null)
        {
            node.transform.SetParent(parent);
        }
        return node.GetComponent<T>();
    }
}
