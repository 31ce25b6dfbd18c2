// Stand-ins for the ad services: AdMediator shows no ad and says that one was asked for;
// adbuddizScript is the ad plug-in's component, with nothing in it.
using UnityEngine;

public static class AdMediator
{
    public static void showInterstitial() => Debug.Log("ad: interstitial asked for (no ad shown)");

    public static void showInterstitialExit()
    {
        Debug.Log("ad: exit interstitial asked for (no ad shown)");
        Application.Quit();
    }
}

public class adbuddizScript : MonoBehaviour { }
