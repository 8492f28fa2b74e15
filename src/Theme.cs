using UnityEngine;

/// <summary>
/// The colours of one theme, read by the Themed elements.
/// </summary>
public class Theme
{
    public int Idx;
    public Color32 Camera;
    public Color32 Modal;
    public Color32 MainPanel;
    public Color32[] Overlay;
    public Color32 Primary;
    public Color32 Primary2;
    public Color32 Reverse;
    public Color32 LevelSetPanel;
    public Color32 LabelBackground;
    public Color32 BgEffect;
    public Color32 BgLogo;
    public Color32 CleanImage;
    public Color32 ImageBorder;
    public Color32 ShapedButton;
    public Color32 InactiveLine;
    public Color32 HomeMenuPanel;
}
