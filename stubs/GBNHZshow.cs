// Stand-in for the ad helper (an ad network's interstitial service): it shows no ad. Each request
// is logged and counted, so that the player and the tests can see when the game asks for one.
using UnityEngine;

public class GBNHZshow
{
    static GBNHZshow instance;
    public static GBNHZshow Instance => instance ??= new GBNHZshow();
    public int requests;

    public void ShowNow()
    {
        requests++;
        Debug.Log("Ad requested (" + requests + "); no ad is shown here");
    }
}
