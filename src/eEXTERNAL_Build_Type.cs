/// <summary>
/// Eight build types valued zero to seven, from Free at zero to TSTV at seven.
/// </summary>
public enum eEXTERNAL_Build_Type
{
    Free = 0,

    Premium,

    Custom,
    CustomWithQuit,
    CustomWithIAP,

    FreeWithOutIAP,

    FreeWithAlphonso,

    TSTV
}
