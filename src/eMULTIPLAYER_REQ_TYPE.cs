/// <summary>
/// Five request kinds with explicit values zero to four, so reordering members keeps their numbers.
/// </summary>
public enum eMULTIPLAYER_REQ_TYPE
{
    StartMultiPlayerWIFI = 0,
    StartMultiPlayerBT = 1,
    SendCurrentPlayerName = 2,
    SendShotScore = 3,
    QuitGameSession = 4
}
