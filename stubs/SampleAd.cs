// Stand-in for the ad services: every call shows no ad.
using UnityEngine;

public class SampleAd : MonoBehaviour
{
    public void appLovinAd()
    {
    }

    public void chartboostAdsInter()
    {
    }

    public void unityAdsWithAdmob()
    {
    }
}
