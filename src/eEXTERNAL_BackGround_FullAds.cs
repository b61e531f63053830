/// <summary>
/// Two-way switch; Activate is zero, so an unset value means Activate.
/// </summary>
public enum eEXTERNAL_BackGround_FullAds
{
    Activate = 0,

    Deactivate
}
