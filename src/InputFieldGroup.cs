/*
 * Runs a text-answer puzzle made of child input fields and a submit button. Awake names each field
 * by its index so that Tab handling can parse a name back into a position, and Start focuses the
 * first field. Each frame, Enter submits and Tab or Shift+Tab cycles focus with wrap-around; both
 * are ignored once the puzzle is solved or while InputManager is disabled. Submit compares each
 * field with the solution entry at the same index. It plays an error sound on the first mismatch,
 * and on success it disables the fields and button and finishes the level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputFieldGroup : MonoBehaviour
{
    public bool vertical = true;
    public bool grid;
    public String[] solution;
    private bool interactable = true;
    private InputField[] inputs;
    private SubmitButton submitBtn;

    private MainCanvas mainCanvas;

    void Awake(){
        inputs = GetComponentsInChildren<InputField>();

        // FocusOnNext and FocusOnPrevious read these index names back, so renaming the objects
        // elsewhere would make Int32.Parse throw.
        for (int i = 0; i < inputs.Length; i++){
            inputs[i].name = i.ToString();
        }
        submitBtn = GetComponentInChildren<SubmitButton>();
        // Clicking the button runs the same Submit as the Enter key.
        submitBtn.PointerDown = Submit;

        mainCanvas = (MainCanvas) FindObjectOfType(typeof(MainCanvas));
    }

    void Start(){
        // The simulated click activates the first field for typing without the player clicking it,
        // and the selection keeps Tab handling in step.
        inputs[0].OnPointerClick(new PointerEventData(EventSystem.current));
        EventSystem.current.SetSelectedGameObject(inputs[0].gameObject, new BaseEventData(EventSystem.current));
    }
    // Update is called once per frame
    void Update()
    {
        if (!interactable){
            return;
        }
        if (!InputManager.IsEnabled()){
            return;
        }
        if (Input.GetKeyDown(KeyCode.KeypadEnter)||Input.GetKeyDown(KeyCode.Return)){
            GameObject current = EventSystem.current.currentSelectedGameObject;
            if (current){
                InputField input = current.GetComponent<Selectable>().GetComponent<InputField>();
                if (input){
                    input.OnPointerClick(new PointerEventData(EventSystem.current));
                }
            }
            Submit();
        }
        if (Input.GetKeyDown(KeyCode.Tab)){
            GameObject current = EventSystem.current.currentSelectedGameObject;
            if (current && current.GetComponent<InputField>()){
                if (Input.GetKey(KeyCode.LeftShift)){
                    FocusOnPrevious(current.GetComponent<InputField>());
                }
                else{
                    FocusOnNext(current.GetComponent<InputField>());
                }
            }
            else{
                // No field selected, so Tab starts again at the first field.
                FocusByIndex(0);
            }
        }
    }

    private void FocusOnNext(InputField current){
        // With three fields, field "2" gives 3, which equals the length and wraps to 0.
        int index = Int32.Parse(current.name)+1;
        if (index == inputs.Length){
            index = 0;
        }
        inputs[index].OnPointerClick(new PointerEventData(EventSystem.current));
        EventSystem.current.SetSelectedGameObject(inputs[index].gameObject, new BaseEventData(EventSystem.current));
    }

    private void FocusOnPrevious(InputField current){
        // Field "0" gives -1, which wraps to the last field.
        int index = Int32.Parse(current.name)-1;
        if (index < 0){
            index = inputs.Length-1;
        }
        inputs[index].OnPointerClick(new PointerEventData(EventSystem.current));
        EventSystem.current.SetSelectedGameObject(inputs[index].gameObject, new BaseEventData(EventSystem.current));
    }

    private void FocusByIndex(int index){
        InputField input = inputs[index];
        if (input != null) input.OnPointerClick(new PointerEventData(EventSystem.current));
        EventSystem.current.SetSelectedGameObject(input.gameObject, new BaseEventData(EventSystem.current));
    }

    private void Submit(){
        if (!InputManager.IsEnabled()){
            return;
        }
        for (int i = 0; i < inputs.Length; i++){
            // The comparison is exact and case-sensitive, and solution needs at least as many
            // entries as there are fields.
            if (!inputs[i].text.Equals(solution[i])){
                AudioManager.instance.Error();
                return;
            }
        }
        foreach (InputField input in inputs){
            input.enabled = false;
        }
        // Clearing interactable stops Update from handling Enter and Tab after the level is
        // solved.
        interactable = false;
        submitBtn.SetEnabled(false);
        mainCanvas.LevelFinished();
    }
}
