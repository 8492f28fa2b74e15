/*
 * Checks a colour puzzle whose child shapes call CheckSolution after every click; once all match,
 * it locks the shapes and finishes the level.
 */
using UnityEngine;

public class InputColors : MonoBehaviour
{
    public int[] solution;
    private MultiColorShape[] shapes;
    private MainCanvas mainCanvas;
    
    void Awake(){
        shapes = GetComponentsInChildren<MultiColorShape>();
        mainCanvas = (MainCanvas) FindObjectOfType(typeof(MainCanvas));
    }
    
     public void CheckSolution(){
        // Pairs solution[i] with the i-th child shape in hierarchy order, so shapes beyond the
        // solution's length are never checked.
        for (int i = 0; i < solution.Length; i++){
            if (solution[i] != shapes[i].currentIdx){
                return;
            }
        }
        foreach (MultiColorShape shape in shapes){
            shape.SetInteractable(false);
        }
        mainCanvas.LevelFinished();
    }
}
