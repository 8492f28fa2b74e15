/*
 * Base themed panel whose visibility is its Image's enabled flag; subclasses override RefreshTheme
 * and call base to keep the main panel colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel : MonoBehaviour,Themed
{
    protected Image image;
        protected void Awake(){
            image = GetComponent <Image> ();
            RefreshTheme();
        }

        public virtual void RefreshTheme(){
            image.color = ThemeManager.GetCurrentTheme().MainPanel;
        }

        public void Switch(bool value){
            image.enabled = value;
        }
        public bool IsOpened(){
            return (image.enabled);
        }
}
