using System;
using Britenia.Analytics;
using Britenia.Utilities;
using UnityEngine;

namespace Britenia
{
    /// <summary>
    /// The plug-in's start: Init makes the game thread, the ads and the analytics and hands the
    /// last two to the game.
    /// </summary>
    public static class BriteniaSDK
    {
        public static bool IsInit { get; private set; }

        public static Ads Ads { get; private set; }

        public static AnalyticsComponent Analytics { get; private set; }

        /// <summary>
        /// The Java class that takes the game state and the comfort reports.
        /// </summary>
        internal static AndroidJavaClass UnityInterfaceClass { get; private set; }

        private static GameThread _gameThread;

        public static void Init()
        {
            _gameThread = GameObjectUtilties.CreateObjectWithBehaviour<GameThread>("BriteniaGameThread");
            UnityInterfaceClass = new AndroidJavaClass("co/britenia/sdk/UnityInterface");
            Ads = new Ads(_gameThread);
            Analytics = new AnalyticsComponent();
            // The ad activity pauses the game; its return resumes it.
            _gameThread.OnPause += OnPause;
            IsInit = true;
        }

        internal static GameThread GetGameThread()
        {
            return _gameThread;
        }

        private static void OnPause(bool pauseState)
        {
            if (!pauseState && Ads.IsLeavingForAd)
                Ads.OnAdSceneFinished();
        }
    }

    /// <summary>
    /// The proxy that the Java ad component calls back; it hands itself to the Java ads object
    /// when it is made.
    /// </summary>
    internal class BriteniaAdEventListener : AndroidJavaProxy
    {
        public event Action AdReady;

        public event Action<string> AdError;

        public BriteniaAdEventListener() : base("co/britenia/ads/IAdEventListener")
        {
            var sdkClass = new AndroidJavaClass("co/britenia/sdk/BriteniaSDK");
            sdkClass.GetStatic<AndroidJavaObject>("Ads").Call("SetAdEventListener", this);
        }

        public void OnAdReady()
        {
            if (AdReady != null) AdReady();
        }

        public void OnAdError(string error)
        {
            if (AdError != null) AdError(error);
        }
    }

    internal static class BriteniaActivity
    {
        /// <summary>
        /// Starts the Java ad activity in that display mode; it pauses the game while the ad plays.
        /// </summary>
        public static AndroidJavaObject StartActivity(EAdDisplayMode adDisplayMode)
        {
            var activityClass = new AndroidJavaClass("co/britenia/ads/AdActivity");
            return activityClass.CallStatic<AndroidJavaObject>("StartActivity", (int)adDisplayMode);
        }
    }
}
