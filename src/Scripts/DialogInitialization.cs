/// <summary>
/// Carries the text and dialog index that Dialog.SetDialogInitialization writes for its caller.
/// </summary>
public class DialogInitialization
{
    public int dialogIndex;
    public string startingText = string.Empty;
}
