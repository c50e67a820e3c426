/*
 * Wraps a Java-side ad object. At construction, a static Java helper copies the ad's app name,
 * description and flag list into managed properties. The ad's first thumbnail is then decoded into
 * a Unity sprite. If fetching the thumbnail throws, construction ends early: the text fields stay
 * set but there is no sprite.
 */
using System;
using UnityEngine;

namespace Britenia.AdObjects
{
    public sealed class Ad
    {
        public string AppName
        {
            get;
            private set;
        }

        public string AppDescription
        {
            get;
            private set;
        }

        public string[] AppFlags
        {
            get;
            private set;
        }

        private Sprite _thumbnail;

        public readonly AndroidJavaObject JavaAdObject;
        internal Ad(AndroidJavaObject vastAd)
        {
            JavaAdObject = vastAd;
            var helper = new AndroidJavaClass("co/britenia/ads/UnityAdHelper");
            AppName = helper.CallStatic<string>("GetAppNameFromAd", vastAd);
            AppDescription = helper.CallStatic<string>("GetAppDescriptionFromAd", vastAd);

            //Begin flags
            var flagsObject = helper.CallStatic<AndroidJavaObject>("GetAppFlagsFromAd", vastAd);
            // The flags come back as a Java list; its size fixes the array length and each element
            // is then read by index.
            AppFlags = new string[flagsObject.Call<int>("size")];

            for(int i = 0; i < AppFlags.Length; i++)
            {
                AppFlags[i] = flagsObject.Call<string>("get", i);
            }
            //End flags

            AndroidJavaObject thumbnailHolder = null;
            try
            {
                thumbnailHolder = helper.CallStatic<AndroidJavaObject>("GetThumbnailsFromAd", vastAd);
            }
            catch(Exception)
            {
                // Returning here keeps the name, description and flags already filled in; only the
                // thumbnail stays null.
                return;
            }
            IntPtr arrayPtr;
            try
            {
                arrayPtr = thumbnailHolder
                    .Call<AndroidJavaObject>("GetThumbnailBytes", 0)
                    .GetRawObject();

            }
            catch(Exception)
            {
                return;
            }
            var buffer = AndroidJNIHelper.ConvertFromJNIArray<byte[]>(arrayPtr);
            if (buffer != null)
            {
                // The 2x2 size is only a starting texture; LoadImage replaces it with the decoded
                // image's size.
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(buffer);
                _thumbnail = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
        }

        ///<summary>
        ///Called when Thumbnails are available. Note that they might be available at any given point in time in the future
        ///</summary>
        public event Action OnThumbnailsReady;

        /// <summary>
        /// The same sprite is returned for every size, or null when the constructor could not load
        /// one.
        /// </summary>
        public Sprite GetThumbnail(EThumbnailSize size)
        {
            return _thumbnail;
        }
    }
}
