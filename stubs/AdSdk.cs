// Stand-in for the ad service (no ad network on this machine): prints the ads it is asked to show.
using System;

public class AdSdk : MonoBehaviourSingleton<AdSdk>
{
    public void showFullAd(string place, bool flag)
    {
        Console.WriteLine("[ad] full-screen ad: " + place);
    }

    public void showNativeBannerAd()
    {
        Console.WriteLine("[ad] banner ad");
    }
}
