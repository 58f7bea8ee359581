// Stand-in for the Unity engine's ad package (Unity Ads), not its code: no ad service is reached
// and nothing is shown; a requested ad is printed as the line "ad".
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() => Console.WriteLine("ad");
    }
}
