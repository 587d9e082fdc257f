// Stand-ins for the analytics and ad plug-ins (GoogleAnalytics, SA_Singleton, UM_AdManager,
// AdMobBanner): each call prints one line and shows nothing.
using UnityEngine;

public static class GoogleAnalytics
{
    public static void StartTracking()
    {
        Debug.Log("analytics: tracking started");
    }
}

public class SA_Singleton<T> where T : new()
{
    static T theInstance;

    public static T instance
    {
        get
        {
            if (theInstance == null)
            {
                theInstance = new T();
            }
            return theInstance;
        }
    }
}

public class UM_AdManager
{
    public void Init()
    {
        Debug.Log("ads: started");
    }

    public void StartInterstitialAd()
    {
        Debug.Log("ads: interstitial");
    }
}

public class AdMobBanner : MonoBehaviour
{
    public void ShowBanner()
    {
        Debug.Log("ads: banner shown");
    }
}
