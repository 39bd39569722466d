// Stand-in of the Chartboost ads plug-in (Universal Chartboost Manager): shows no ad, prints what it was asked.
using System;

public static class UniversalChartboostManager
{
    public static void ShowInterstitial(string location) { Console.WriteLine("Chartboost: interstitial at " + location); }

    public static void ShowMoreApps() { Console.WriteLine("Chartboost: more apps"); }
}
