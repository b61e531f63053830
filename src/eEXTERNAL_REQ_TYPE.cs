/// <summary>
/// The requests sent to the phone through ExternalInterfaceHandler. The Java method of each
/// request is named like its member.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
    InitExternalSDK = 0,
    Initialize,
    SignIn,

    GoogleAnalyticsScreen,
    GoogleAnalyticsEvent,

    Show_Banner_Top_Ads,
    Show_Banner_Bottom_Ads,
    Hide_Banner_Ads,
    Show_FullScreen_Ads,
    Show_Video_Ads,

    Send_Score,
    Show_Score,
    Send_Achievement,
    Show_Achievement,

    RateApplication,
    DirectRateApplication,

    MicStatus,

    ApplicationQuit
}
