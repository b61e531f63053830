/// <summary>
/// Four frame states; None is zero, so an unassigned frame state reads as None.
/// </summary>
public enum FrameState
{
    None = 0,

    Normal,
    Spare,
    Strike
}
