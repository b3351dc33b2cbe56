// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: ready once initialised; Show prints one line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady() => initialized;

        public static void Show() => Console.WriteLine("Ad: Unity Ads video shown");
    }
}
