using System;
using System.Collections;
using System.Linq;
using Britenia.Utilities;
using UnityEngine;

namespace Britenia
{
    /// <summary>
    /// Wraps the Java ad component; events raised from Java callbacks are queued onto the game
    /// thread before subscribers see them.
    /// </summary>
    public sealed class Ads
    {
        /// <summary>
        /// Fires when an ad has been fetched and can be played
        /// </summary>
        public event Action OnAdReady;

        ///<summary>
        ///Fires when encountering an ad error. Because Ads are fetched dynamically, this can be encountered even after calling LoadAd and having it be called back. Always subscribe to this event.
        ///</summary>
        public event Action<string> OnAdError;

        ///<summary>
        ///Invoked once when an Ad has been displayed (ie. an impression has been sent) and is completed. Seconds cannot be used to achieve similar results, as ads can be skipped. Callback may return null if the ad view result cannot be determined.
        ///</summary>
        public event Action<AdViewResult> OnAdComplete;

        ///<summary>
        ///Whether the plugin is currently exiting the application to play an ad.
        ///</summary>
        public bool IsLeavingForAd { get; private set; }

        ///<summary>
        ///Result whether the ad is ready or not after fetching
        ///</summary>
        public bool IsAdReady
        {
            get
            {
                // Outside Android there is no Java side, so nothing is ever ready.
                if (Application.platform != RuntimePlatform.Android) return false;

                return _adsObject.Call<bool>("GetIsAdReady");
            }
        }

        private BriteniaAdEventListener _eventListener;
        private Camera _currentGameCamera;
        private GameThread _gameThread;

        private AndroidJavaClass _sdkClass;
        private AndroidJavaClass _adsClass;
        private AndroidJavaObject _adsObject;

        private Camera[] _lastEyes;

        internal Ads(GameThread thread)
        {
            _gameThread = thread;
            // The Java classes must exist in the Android build; construction fails on other
            // platforms.
            _sdkClass = new AndroidJavaClass("co/britenia/sdk/BriteniaSDK");
            _adsClass = new AndroidJavaClass("co/britenia/ads/AdComponent");
            _adsObject = _sdkClass.GetStatic<AndroidJavaObject>("Ads");
            
            _eventListener = new BriteniaAdEventListener();
            // The listener's ready signal is routed through AdReady so OnAdReady fires on
            // the game thread.
            _eventListener.AdReady += AdReady;
            _eventListener.AdError += AdError;
        }

        ///<summary>
        ///Fetches the ad for a given placement ID, using the fetch policy and the network status. This is an asynchronous method; OnAdReady event fires when it's ready to display
        ///</summary>
        public void LoadAd(string placementID)
        {
            if (Application.platform != RuntimePlatform.Android) return;

            if (!BriteniaSDK.IsInit)
            {
                Debug.LogWarning("You must call init first");
                return;
            }

            // A second load while one ad is ready is refused rather than replacing it.
            if (IsAdReady)
            {
                Debug.LogWarning("Ad is already ready");
                return;
            }

            _adsObject.Call("LoadAd", placementID);
        }

        /// <summary>
        /// Loads ads from the given playlist. Note that this is an artificial creation and should
        /// be done for testing purposes only!
        /// </summary>
        public void LoadAd(AdObjects.Ad[] playlist)
        {
            // The playlist is copied into a Java ArrayList because the Java LoadAd overload takes
            // a list, not a C# array.
            AndroidJavaObject list = new AndroidJavaObject("java/util/ArrayList");
            foreach (var ad in playlist)
            {
                list.Call<bool>("add", ad.JavaAdObject);
            }
            _adsObject.Call("LoadAd", list);
        }
        
        ///<summary>
        ///Displays the currently fetched ad in VR mode if available
        ///</summary>
        public void StartAd()
        {
            StartAd(EAdDisplayMode.VR);
        }

        /// <summary>
        /// Displays the currently fetched ad in the given display mode
        /// </summary>
        /// <param name="adDisplayMode"></param>
        public void StartAd(EAdDisplayMode adDisplayMode)
        {
            if (Application.platform != RuntimePlatform.Android) return;
            // Guards against a second start while the first fade or activity launch is still in
            // progress.
            if (IsLeavingForAd) return;
            if (!BriteniaSDK.IsInit)
            {
                Debug.LogWarning("You must call init first");
                return;
            }

            if (!IsAdReady)
            {
                Debug.LogWarning("Ad is not ready for playback");
                return;
            }
            
             // Every enabled camera is faded, since a VR rig may render each eye with its own
             // camera.
             _lastEyes = Camera.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

            for (int i = 0; i < _lastEyes.Length; i++)
            {
                var lastEye = _lastEyes[i];
                if(lastEye == null) continue;

                // Only the last camera's fade launches the activity, so the launch happens once;
                // cameras earlier in the array just fade.
                if (i == _lastEyes.Length - 1)
                {
                    FadeSceneOut(lastEye,
                        () =>
                        {
                            // Checked again inside the callback because the fade can finish after
                            // another start has already set the flag.
                            if (!IsLeavingForAd)
                            {
                                IsLeavingForAd = true;
                                // The flag stays set until OnAdSceneFinished clears it when the ad
                                // activity returns.
                                BriteniaActivity.StartActivity(adDisplayMode);
                            }
                        });
                }
                else
                {
                    FadeSceneOut(lastEye);
                }
            }
        }

        private void AdReady()
        {
            // Java callbacks arrive off the Unity main thread, so the event is queued for the game
            // thread.
            _gameThread.Enqueue(() =>
            {
                if (OnAdReady != null)
                    OnAdReady();
            });


        }

        /// <summary>
        /// Runs when the ad activity returns; fades the same cameras captured in StartAd back in,
        /// so StartAd must have run first or _lastEyes is null.
        /// </summary>
        internal void OnAdSceneFinished()
        {
            IsLeavingForAd = false;
            // Read before the fade so the result is taken once, since the Java method consumes it.
            var adViewResult = GetLastAdViewResult();
            
            for (int i = 0; i < _lastEyes.Length; i++)
            {
                var lastEye = _lastEyes[i];
                if(lastEye == null) continue;

                if (i == _lastEyes.Length - 1)
                {
                    // OnAdComplete fires only after the last camera has faded back in.
                    FadeSceneIn(lastEye, () =>
                    {
                        if (OnAdComplete != null)
                            OnAdComplete(adViewResult);
                    });
                }
                else
                {
                    FadeSceneIn(lastEye);
                }
            }
        }

        private AdViewResult GetLastAdViewResult()
        {
            try
            {
                // A null Java array comes back as a raw pointer of zero, which is treated as not
                // viewed.
                var result = _adsObject.Call<AndroidJavaObject>("ConsumeLastAdViewResultAsBinary");
                if (result.GetRawObject() == IntPtr.Zero) return new AdViewResult(false);
                var bytes = AndroidJNIHelper.ConvertFromJNIArray<byte[]>(result.GetRawObject());
                // Only the first byte is read; a value of 1 means the ad was viewed.
                var adViewResult = new AdViewResult(bytes[0] == 1);
                result.Dispose();
                return adViewResult;
            }
            catch(Exception)
            {
                return new AdViewResult(false);
            }
        }

        private void AdError(string error)
        {
            _gameThread.Enqueue(() =>
            {
                if (OnAdError != null)
                    OnAdError(error);
            });
        }

        private void FadeSceneOut(Camera camera, Action callback = null)
        {
            // The completion callback is subscribed before the fade starts so an immediate finish
            // is not missed.
            var fadeObjects = ScreenFade.GetCameraFadeObjects(camera);
            if (callback != null)
                fadeObjects.OnFadeOutFinished += callback;
            fadeObjects.FadeOut();
        }

        private void FadeSceneIn(Camera camera, Action callback = null)
        {
            var fadeObjects = ScreenFade.GetCameraFadeObjects(camera);
            if (callback != null)
                fadeObjects.OnFadeInFinished += callback;
            fadeObjects.FadeIn();
        }

        /// <summary>
        /// Fetches an amount of ads for the given placement. If not enough ads can be fetched, lists as big as can be fetched is returned.
        /// This method is thus an all-or-nothing fetch, which will not return partial fetch lists.
        /// This is an asynchronous method. There can only be 1 FetchAds call active at a time. Calling the method while another
        /// fetch ad request is active will return null
        /// </summary>
        /// <param name="placementID"></param>
        /// <param name="count"></param>
        /// <param name="callback"></param>
        public void FetchAds(string placementID, int count, Action<AdObjects.Ad[], string> callback = null)
        {
            OnFetchAdFinishedListener listener = new OnFetchAdFinishedListener(callback, placementID);
            // The listener is a Java proxy; Java calls OnFetchAdsComplete on it when the fetch
            // ends.
            _adsObject.Call("FetchAd", placementID, count, listener);
        }

        /// <summary>
        /// Clears the local placement history. There might be delay in communicating with the server.
        /// </summary>
        public void ClearPlacementHistory()
        {
            _adsObject.Call("ClearPlacementHistory");
        }

        public void ClearPlacementHistory(string placementID)
        {
            _adsObject.Call("ClearPlacementHistory", placementID);
        }
    }

    internal class OnFetchAdFinishedListener : AndroidJavaProxy
    {
        private Action<AdObjects.Ad[], string> _callback;
        private string _placementID;
        /// <summary>
        /// The interface name must match the Java listener type exactly or the proxy cannot be
        /// passed to FetchAd.
        /// </summary>
        public OnFetchAdFinishedListener(Action<AdObjects.Ad[], string> callback, string placementID)  : base("co/britenia/ads/IOnFetchAdsCompleteListener")
        {
            _callback = callback;
            _placementID = placementID;
        }

        public void OnFetchAdsComplete(AndroidJavaObject arrayObject)
        {
            // Called from a Java thread, so all Java-to-C# conversion is moved to the game thread.
            BriteniaSDK.GetGameThread().Enqueue(() =>
            {
                InternalOnFetchAdComplete(arrayObject);
            });
        }

        private void InternalOnFetchAdComplete(AndroidJavaObject arrayObject)
        {
            // A null result yields an empty array with the placement ID, so callers never receive
            // null here.
            if (arrayObject == null || arrayObject.GetRawObject() == IntPtr.Zero)
            {
                if (_callback != null) _callback(new AdObjects.Ad[0], _placementID);
                return;
            }

            int size = arrayObject.Call<int>("size");
            Debug.Log("Got responses:" + size);
            AdObjects.Ad[] ads = new AdObjects.Ad[size];
            for (int i = 0; i < size; i++)
            {
                ads[i] = new AdObjects.Ad(arrayObject.Call<AndroidJavaObject>("get", i));
            }

            if (_callback != null)
            {
                BriteniaSDK.GetGameThread().Enqueue(() =>
                {
                    _callback(ads, _placementID);
                });
            }
        }
    }
}
