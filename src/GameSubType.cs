/// <summary>
/// Eight game sub-types valued zero to seven; lowercase none is zero and the default.
/// </summary>
public enum GameSubType
{
    none = 0,
    Practice,
    Exhibition,
    Tournament,
    CashPlay,
    OnDevice,
    WiFi,
    BlueTooth
}
