// Stand-in for the ad service: shows no ad, prints which one was asked for.
using UnityEngine;

public class AdsScript
{
    public static readonly AdsScript advertise = new AdsScript();

    public void ShowStaticInterstitial() => Debug.Log("Ad: static interstitial");

    public void ShowInterstitial() => Debug.Log("Ad: interstitial");

    public void ShowChartboostReward() => Debug.Log("Ad: Chartboost reward");
}
