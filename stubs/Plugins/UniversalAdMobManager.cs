// Stand-in of the AdMob ads plug-in (Universal AdMob Manager): shows no ad, prints what it was asked.
using System;

public class UniversalAdMobManager
{
    public static readonly UniversalAdMobManager instance = new UniversalAdMobManager();

    public void ShowBanner(string position) { Console.WriteLine("AdMob: banner shown at " + position); }

    public void DestroyBanner() { Console.WriteLine("AdMob: banner destroyed"); }
}
