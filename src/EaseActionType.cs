/// <summary>
/// Five easing kinds; an unset field defaults to EaseNone, the zero member.
/// </summary>
public enum EaseActionType
{
    EaseNone = 0,

    EaseNormal,
    EaseCubic,
    EaseExponential,
    EaseElastic
}
