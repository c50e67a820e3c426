// Stand-in of the Unity engine, not the engine: only the members that this project's code calls,
// doing what that code relies on. This file: application, input, time, prefs, resources, audio.
// Each effect that a player would see or hear is printed as it happens.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, WindowsEditor }

    public enum KeyCode { None, Escape }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("log: " + message);
        }

        public static void LogWarning(object message)
        {
            Host.Print("warning: " + message);
        }

        public static void LogError(object message)
        {
            Host.Print("error: " + message);
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            LoadLevel(index.ToString());
        }

        /// <summary>
        /// The level replaces the scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Host.Print("load level " + name);
            Host.LevelPending = true;
        }

        public static void Quit()
        {
            Host.Print("quit");
            Host.HasQuit = true;
        }

        public static void OpenURL(string url)
        {
            Host.Print("open URL " + url);
        }
    }

    /// <summary>
    /// As in Unity, the size may not be read in a MonoBehaviour constructor.
    /// </summary>
    public static class Screen
    {
        static int _width, _height;
        internal static bool InConstructor;

        public static int width { get { Check("get_width"); return _width; } set { _width = value; } }
        public static int height { get { Check("get_height"); return _height; } set { _height = value; } }

        static void Check(string name)
        {
            if (InConstructor) throw new Exception(name + " is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
        }
    }

    public static class Input
    {
        /// <summary>
        /// True in the frame of a key press that the host passed on.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return key == Host.KeyPressed;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        /// <summary>
        /// Read from Host.PrefsFile, where the last run saved them, on first use.
        /// </summary>
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return prefs;
                foreach (string line in File.ReadAllLines(Host.PrefsFile))
                {
                    int i = line.IndexOf('=');
                    prefs[line.Substring(0, i)] = line.Substring(i + 1);
                }
                return prefs;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Prefs) lines.Add(kv.Key + "=" + kv.Value);
            if (Host.PrefsFile != null) File.WriteAllLines(Host.PrefsFile, lines);
            Host.Print("prefs saved: " + string.Join(" ", lines));
        }
    }

    /// <summary>
    /// Loads from the host's Resources; null for a path that they lack.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            Host.Resources.TryGetValue(path, out asset);
            return asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Done by the next frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            request.asset = Load(path);
            return request;
        }
    }

    public class YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!enabled)
                Debug.LogWarning("Can not play a disabled audio source");
            else
                Host.Print("play " + Host.Name(clip) + " at volume scale " + volumeScale);
        }
    }

    public static class AudioListener
    {
        internal static bool paused;
        internal static float level;

        public static bool pause
        {
            get { return paused; }
            set
            {
                if (value != paused) Host.Print(value ? "audio paused" : "audio unpaused");
                paused = value;
            }
        }

        public static float volume
        {
            get { return level; }
            set
            {
                if (value != level) Host.Print("audio volume " + value);
                level = value;
            }
        }
    }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle _style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            _style = style;
        }

        public static void StartActivityIndicator()
        {
            Host.Print("activity indicator " + _style);
        }
    }
}
