/*
 * A shape that cycles through a list of theme colours on each click and then asks the parent
 * InputColors to check the puzzle. When its starting colour is UNSET, the cycle gains an extra
 * first slot showing the theme's blank image colour, so currentIdx runs one ahead of the colors
 * array.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MultiColorShape : Shape
{
    public int currentIdx {get; private set; }
    public ColorsEnum[] colors;
    private List<Color32> switchableColors;

    private bool interactable = true;

    private InputColors inputColors;

    private bool unsetIsInitialColor;

    void Awake(){
        base.Awake();
        // This is set before SetColors runs, because SetColors uses it to decide whether to add
        // the blank slot.
        if (color == ColorsEnum.UNSET){
            unsetIsInitialColor = true;
        }
        SetColors();
        inputColors = transform.parent.GetComponent<InputColors>();
    }

    void OnMouseDown(){
        if (!interactable){
            return;
        }
        if (!InputManager.IsEnabled()){
            return;
        }
        AudioManager.instance.ColorSwitch();
        currentIdx += 1;
        if (currentIdx >= switchableColors.Count){
            currentIdx = 0;
        }
        if (unsetIsInitialColor){
            // With the blank slot, index 0 means UNSET and index k maps to colors[k-1]; for
            // example, two colours give the cycle 0, 1, 2, 0.
            color = currentIdx > 0 ? colors[currentIdx-1] : ColorsEnum.UNSET;
        }
        else{
            color = colors[currentIdx];
        }
        
        image.color = switchableColors[currentIdx];
        inputColors.CheckSolution();
    }

    private void OnMouseEnter()
    {
        if (!interactable){
            return;
        }
        MouseOn();
    }

    private void OnMouseExit()
    {
       MouseOut();
    }

    public override void RefreshTheme()
    {
        base.RefreshTheme();
        SetColors();
    }

    public void MouseOn(){
        Cursors.SetPointer();
    }

    public void MouseOut(){
        Cursors.SetDefault();
    }

    public void SetInteractable(bool value){
        if (!value){
            Cursors.SetDefault();
        }
        interactable = value;
    }

    private void SetColors(){
        switchableColors = new List<Color32>();
        if (unsetIsInitialColor){
            switchableColors.Add(ThemeManager.GetCurrentTheme().CleanImage);
        }
        foreach (ColorsEnum c in colors){
            switchableColors.Add(ThemeColors.GetColor(c));
        }
    }
}
