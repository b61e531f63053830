/// <summary>
/// Three game types; None is zero, so it is the default value.
/// </summary>
public enum GameType
{
    None = 0,
    SinglePlayer,
    MultiPlayer
}
