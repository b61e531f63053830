/// <summary>
/// Two display interval kinds: TimeDelay is zero and the default, Counter follows as one.
/// </summary>
public enum eADS_DISPLAY_INTERVAL_TYPE
{
    TimeDelay = 0,

    Counter
}
