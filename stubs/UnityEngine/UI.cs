// Stands in for the Unity engine's UI controls; only the members that the game and its example
// host call are kept.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Something the UI draws, while enabled, in its colour.
    /// </summary>
    public class Graphic : UIBehaviour
    {
        public Color32 color = new Color32(255, 255, 255, 255);

        public RectTransform rectTransform
        {
            get { return (RectTransform)this.transform; }
        }
    }

    /// <summary>
    /// A picture in the UI.
    /// </summary>
    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A text in the UI.
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// Base of the controls a player uses; its image is the Image of its own object.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private Image targetImage;
        public bool interactable = true;

        public Image image
        {
            get { return this.targetImage ?? (this.targetImage = this.GetComponent<Image>()); }
        }

        public bool IsInteractable()
        {
            return this.interactable;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// A push button.
    /// </summary>
    public class Button : Selectable
    {
    }

    /// <summary>
    /// A checkbox: a click flips isOn, and a change is passed to onValueChanged and shown by
    /// graphic.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool on;
        public Graphic graphic;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get
            {
                return this.on;
            }
            set
            {
                if (value != this.on)
                {
                    this.on = value;
                    if (this.graphic)
                    {
                        this.graphic.color = new Color32(this.graphic.color.r, this.graphic.color.g, this.graphic.color.b, (byte)(value ? 255 : 0));
                    }
                    this.onValueChanged.Invoke(value);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (this.IsInteractable())
            {
                this.isOn = !this.isOn;
            }
        }
    }

    /// <summary>
    /// A slider; a change of value is passed to onValueChanged.
    /// </summary>
    public class Slider : Selectable
    {
        private float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get
            {
                return this.current;
            }
            set
            {
                if (value != this.current)
                {
                    this.current = value;
                    this.onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>
    /// A list to choose from; captionText shows the chosen option, and a change of value is
    /// passed to onValueChanged.
    /// </summary>
    public class Dropdown : Selectable
    {
        private int current;
        public List<string> options = new List<string>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get
            {
                return this.current;
            }
            set
            {
                if (value != this.current)
                {
                    this.current = value;
                    this.RefreshShownValue();
                    this.onValueChanged.Invoke(value);
                }
            }
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options);
            this.RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (this.captionText && this.current >= 0 && this.current < this.options.Count)
            {
                this.captionText.text = this.options[this.current];
            }
        }
    }

    /// <summary>
    /// A text box; a click selects it for typing, and textComponent shows its text.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        private string current = "";
        public Text textComponent;

        public string text
        {
            get
            {
                return this.current;
            }
            set
            {
                this.current = value;
                if (this.textComponent)
                {
                    this.textComponent.text = value;
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            EventSystem.current.SetSelectedGameObject(this.gameObject, eventData);
        }
    }
}
