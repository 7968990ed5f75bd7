// Stand-in for the Appodeal ad SDK: it shows no ad, and keeps the ad types it was asked to show for a
// host to read.
using System.Collections.Generic;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        /// <summary>The ad types asked for, in order.</summary>
        public static readonly List<int> asked = new List<int>();

        public static bool show(int adTypes)
        {
            asked.Add(adTypes);
            return false;
        }
    }
}
