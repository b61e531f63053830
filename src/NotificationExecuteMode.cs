/// <summary>
/// Three execution modes with implicit values zero to two, so Inexact is the default.
/// </summary>
public enum NotificationExecuteMode
{
    Inexact,
    Exact,
    ExactAndAllowWhileIdle
}
