// Stand-in for the ConsoliAds ad SDK: not the SDK. It prints the ads it would show and shows
// nothing while hideAds is set. Its addresses and e-mail are placeholders of this stand-in and are
// never fetched.
using System;

public class ConsoliAds
{
    static ConsoliAds instance = null;

    public bool hideAds;
    public string supportEmail = "support@example.com";
    public string productName = "Construction Game";
    public string bundleVersion = "1.0";
    public string platform = "Android";

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConsoliAds();
            }
            return instance;
        }
    }

    public void ShowBanner()
    {
        if (!hideAds) Console.WriteLine("ad: banner shown");
    }

    public void HideBanner()
    {
        Console.WriteLine("ad: banner hidden");
    }

    public void ShowAd(int sequence)
    {
        if (!hideAds) Console.WriteLine("ad: interstitial " + sequence);
    }

    public void LogScreen(string screen)
    {
        Console.WriteLine("ad: screen logged: " + screen);
    }

    public string MoreFunURL()
    {
        return "https://example.com/more-games";
    }

    public string RateUsURL()
    {
        return "https://example.com/store-page";
    }
}
