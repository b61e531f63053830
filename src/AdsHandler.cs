/*
 * Lets every request type through except full-screen ads, which pass only once the interval has
 * elapsed since the last full-screen ad was allowed.
 */
using UnityEngine;

public class AdsHandler : MonoBehaviour
{
    private float mfPrevAdsShownTime;
    public float _fAdsDisplayInterval;
    public bool IsAdsDisplayAllowed(eEXTERNAL_REQ_TYPE eExtRequestType)
    {
        if (eExtRequestType != eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads)
            return true;

        if ((Time.realtimeSinceStartup - mfPrevAdsShownTime) >= _fAdsDisplayInterval)
        {
            // From the first allowed ad onward the gap is fixed at 30 seconds, whatever value was
            // set in the inspector.
            _fAdsDisplayInterval = 30;
            mfPrevAdsShownTime = Time.realtimeSinceStartup;
            return true;
        }

        return false;
    }
}
