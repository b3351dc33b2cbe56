// Stand-in for the Google Mobile Ads script that the scenes hold, an ad service: ShowInterstitial prints one line.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => print("Ad: interstitial shown");
}
