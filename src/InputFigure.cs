/*
 * Finishes a figure puzzle once every child Figure reports its own solution as correct, then locks
 * all the figures; the first wrong figure ends the check.
 */
using UnityEngine;

public class InputFigure : MonoBehaviour
{
    private Figure[] figures;
    private MainCanvas mainCanvas;
    
    void Awake(){
        figures = GetComponentsInChildren<Figure>();
        mainCanvas = (MainCanvas) FindObjectOfType(typeof(MainCanvas));
    }

     public void CheckSolution(){
        foreach (Figure figure in figures){
            if (!figure.CheckSolution()){
                return;
            }
        }
        foreach (Figure figure in figures){
            figure.SetInteractable(false);
        }
        mainCanvas.LevelFinished();
    }
}
