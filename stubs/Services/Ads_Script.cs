// Stand-in for the ad network's component (Ads_Script): an ad request shows nothing and grants nothing. Each request prints
// one line to the console. Not a real ad service.
using UnityEngine;

public class Ads_Script : MonoBehaviour
{
    public void request_inter_infinity()
    {
        Application.Output("[ads] interstitial requested");
    }

    public void request_video()
    {
        Application.Output("[ads] rewarded video requested");
    }
}
