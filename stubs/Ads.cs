// Stand-ins for the ad SDKs the game calls (AdMob, Heyzap, Chartboost, LeadBolt) and for the ad
// network settings class: each call prints what it would show, nothing else. The settings hold
// placeholders in place of the game's own ids.
using UnityEngine;

public static class AdMob
{
    public static void StopAdMob() { Engine.Log("Ads: AdMob banner stopped"); }
    public static void showInterstitial() { Engine.Log("Ads: AdMob interstitial"); }
}

public static class HZInterstitialAd
{
    public static void show(string tag) { Engine.Log("Ads: Heyzap interstitial " + tag); }
}

public static class LeadBoltWrapper
{
    public static void LoadAlert() { Engine.Log("Ads: LeadBolt alert"); }
    public static void LoadOfferWall() { Engine.Log("Ads: LeadBolt offer wall"); }
}

public static class AdNetworkID_Android
{
    public const string INAPP_ID = "placeholder-billing-key";
    public const string PACKAGE_NAME = "com.example.game";
    public const string EMAIL_ID = "support@example.com";
    public const string EMAIL_SUBJECT = "Feedback";
    public const string EMAIL_VERSION = "1.0";

    public static void LoadAdNetworks() { Engine.Log("Ads: networks loaded"); }
    public static void loadMainMenu() { Engine.Log("Ads: main menu ads"); }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
        public override string ToString() { return "Default"; }
    }

    public static class CBExternal
    {
        public static void showInterstitial(CBLocation location) { Engine.Log("Ads: Chartboost interstitial " + location); }
    }
}
