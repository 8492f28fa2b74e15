/*
 * Checks a line-switching puzzle: each child line's active flag must equal the solution entry at
 * its index, and when all match, the lines are locked and the level is finished.
 */
using UnityEngine;

public class InputLines : MonoBehaviour
{
    public bool[] solution;
    private SwitchableLine[] lines;
    private MainCanvas mainCanvas;
    
    void Awake(){
        lines = GetComponentsInChildren<SwitchableLine>();
        mainCanvas = (MainCanvas) FindObjectOfType(typeof(MainCanvas));
    }
    
     public void CheckSolution(){
        for (int i = 0; i < solution.Length; i++){
            if (solution[i] != lines[i].active){
                return;
            }
        }
        foreach (SwitchableLine line in lines){
            line.SetInteractable(false);
        }
        mainCanvas.LevelFinished();
    }
}
