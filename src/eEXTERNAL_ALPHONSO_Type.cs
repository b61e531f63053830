/// <summary>
/// Two-way choice; Without_Alphonso is zero and therefore the default, With_Alphonso is one.
/// </summary>
public enum eEXTERNAL_ALPHONSO_Type
{
    Without_Alphonso = 0,

    With_Alphonso
}
