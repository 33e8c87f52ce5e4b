/*
 * Confirmation view for a world reset: it names the difficulty the next reset leads to and runs
 * ResetWorld when accepted.
 */
using UnityEngine;

public class ResetView : View 
{
    public UILabel label;
    public override void Init(object data, object secondaryData = null)
    {

       // ResetCount + 1 is the reset that would follow.
       label.text = "Reset to difficulty:\n" + MonoSingleton<ResetManager>.Instance.GetNameReset((int)Singleton<Character>.Instance.ResetCount+1);      
    }

    public void CloseReset()
    {
        Close();
    }

    public void CloseView()
    {
        Close();
    }

    public void PressedReset()
    {
        Close();
        MonoSingleton<ResetManager>.Instance.ResetWorld();
    }
}
