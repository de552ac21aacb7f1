/// <summary>
/// Three gesture kinds: swipe, drag and drop, and tap.
/// </summary>
public enum StepType
{
    Swipe,
    DragAndDrop,
    Tap
}
