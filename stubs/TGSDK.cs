// Stand-in for the Together ad SDK: an ad service, not rebuilt. Showing an ad only logs that it was shown.
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        /// <summary>How many ads were shown since the program started.</summary>
        public static int ShownCount { get; private set; }

        public static void ShowAd(string sceneId)
        {
            ShownCount++;
            Debug.Log("Ad shown: " + sceneId);
        }
    }
}
