using TinyMessenger;

// Sent when an animation sequence has played to its end.
public class TinyAnimationDoneSequence : TinyMessageBase
{
    public TinyAnimationDoneSequence() : base(null)
    {
    }
}
