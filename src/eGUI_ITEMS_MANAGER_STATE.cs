/// <summary>
/// Four states with implicit values zero to three, running from Enter through ExitComplete.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE {
    Enter,
    Settled,
    Exiting,
    ExitComplete
}
