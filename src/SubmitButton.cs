/// <summary>
/// The button that submits the answers of an InputFieldGroup.
/// </summary>
public class SubmitButton : UIButton
{
}
