/*
 * A clickable puzzle piece that cycles through sprites. Each change plays a sound and asks the
 * parent InputFigure to re-check the puzzle, which compares the shown sprite index with the
 * expected one through CheckSolution. Changes are ignored while the figure is not interactable or
 * global input is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Figure : MonoBehaviour
{
    protected Image currentImage;
    public Sprite[] images;
    /// <summary>
    /// Index into images of the sprite now shown; CheckSolution compares it with solution.
    /// </summary>
    public int currentIdx = 0;
    public int solution;
    public bool keepInitialColor = true;
    public InputFigure inputFigure;
    private Color32 initialColor;

    bool interactable = true;

    protected void Awake()
    {
        this.currentImage = this.GetComponent<Image>();
        // Searches this object and its parents, so the figure must sit under an InputFigure.
        this.inputFigure = GetComponentInParent<InputFigure>();
        this.initialColor = this.currentImage.color;
    }

    protected virtual void OnMouseDown()
    {
        this.SwitchImage(true);
    }

    void OnMouseEnter()
    {
        if (this.interactable)
        {
            this.MouseOn();
        }
    }

    void OnMouseExit()
    {
        this.MouseOut();
    }

    public void MouseOn()
    {
        Cursors.SetPointer();
    }

    public void MouseOut()
    {
        Cursors.SetDefault();
    }

    public void SwitchImage(bool toUp) 
    {
        if(!GetInteractable() || !InputManager.IsEnabled()) 
        {
            return ;
        }

        AudioManager.instance.Switch();

        if(toUp) 
        {
            this.currentIdx++;
            // Wraps around: with three sprites, index 2 goes up to 3, which equals Length, so it
            // returns to 0.
            if(this.currentIdx == this.images.Length) 
            {
                this.currentIdx = 0;
            }
            this.currentImage.sprite = this.images[this.currentIdx];
        }
        else 
        {
            this.currentIdx--;
            // Going down from 0 gives -1, which wraps to the last sprite, index 2 for three
            // sprites.
            if (this.currentIdx < 0) 
            {
                this.currentIdx = this.images.Length - 1;
            }
            this.currentImage.sprite = this.images[this.currentIdx];
        }

        // When the initial color isn't kept, only the first sprite shows the editor color, and the
        // others are drawn untinted white.
        if (!this.keepInitialColor) 
        {
            if (this.currentIdx == 0) 
            {
                this.currentImage.color = this.initialColor;
            }
            else
            {
                this.currentImage.color = new Color32(255, 255, 255, 255);
            }
        }

        this.inputFigure.CheckSolution();
    }

    public bool GetInteractable() 
    {
        return this.interactable;
    }

    public void SetInteractable(bool value) 
    {
        if (!value) 
        {
            // Resets the cursor so the pointer doesn't stay over a figure that no longer reacts.
            Cursors.SetDefault();
        }

        this.interactable = value;
    }

    public virtual bool CheckSolution() 
    {
        return this.currentIdx == this.solution;
    }
}
