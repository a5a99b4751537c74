// A plain stand-in for the Appodeal ads SDK, which is not on this machine: the app key is not checked and
// nothing goes to a network. Once initialised, a rewarded video is loaded, and show plays it at once.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed(bool finished);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 1;
        private static int initialised;
        private static IRewardedVideoAdListener rewardedVideoListener;

        public static void disableLocationPermissionCheck()
        {
        }

        public static void initialize(string appKey, int adTypes)
        {
            initialised |= adTypes;
            Console.WriteLine("ads: initialised");
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return (initialised & adTypes) != 0;
        }

        public static void show(int adTypes)
        {
            Console.WriteLine("ads: rewarded video played");
            rewardedVideoListener.onRewardedVideoShown();
            rewardedVideoListener.onRewardedVideoFinished(1, "reward");
            rewardedVideoListener.onRewardedVideoClosed(true);
        }
    }
}
