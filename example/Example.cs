/*
 * Runs the game's components from a console with no editor. Main resets Host, keeps PlayerPrefs in
 * a file beside the program, opens the scene named by the first argument ("menu" if none), then
 * handles input lines until input ends or Host reports a quit. Build puts each scene's objects
 * together. Add fills a component's public asset fields with named blank objects so the GUI code
 * has something to draw. Command maps each line onto taps, keys, field writes, ads and analytics
 * calls, fades, level loads and gaze, then steps a frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Britenia;
using Britenia.AdObjects;
using Britenia.Utilities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part. It builds a scene in code as a Unity scene would hold it,
/// then reads commands on stdin, one a line, and passes on taps, keys, frames and calls.
/// </summary>
public static class Example
{
    /// <summary>
    /// The button under gaze. Both gaze and away end its timer before moving on, so commands keep
    /// at most one GazeTimer running.
    /// </summary>
    static GazeTimerUIButton _gazed;
    /// <summary>
    /// The last list a fetch delivered; playlist passes it on, and it is null until a fetch has
    /// called back.
    /// </summary>
    static Ad[] _fetched;

    public static void Main(string[] args)
    {
        Host.Reset();
        Host.PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        // Set before the first scene is built, so it applies from that scene's first frame.
        if (args.Length > 1) Application.loadedLevel = int.Parse(args[1]);
        Open(args.Length > 0 ? args[0] : "menu");
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // One bad line, such as "tap 5" with no y, throws inside Command; the message is
                // printed and the next line is read.
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do that: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Builds the scene, then runs its first frame.
    /// </summary>
    public static void Open(string scene)
    {
        Host.Load(() => Build(scene));
        // The ads scene's camera comes back with each level; the game script lives on.
        if (scene == "ads") Host.SceneBuilder = () => Build(scene);
        Host.Frame(Host.Step);
    }

    static void Build(string scene)
    {
        switch (scene)
        {
            case "menu": Add<Menu>("Menu"); break;
            case "menu1": Add<Menu1>("Menu1"); break;
            case "menu2": Add<Menu2>("Menu2"); break;
            case "menu4": Add<Menu4>("Menu4"); break;
            case "overlay":
                // The overlay gets the Menu1 built beside it, so both act on one menu.
                SettingsOverlay overlay = Add<SettingsOverlay>("SettingsOverlay");
                overlay.menu1 = Add<Menu1>("Menu1");
                break;
            case "enemies":
                EnemySpawner spawner = Add<EnemySpawner>("EnemySpawner");
                // For i = 3 this names "Enemy_Origin_pt3", places it at (30, 0, 3) and stores
                // prefab "enemy3" in the public field enemy3 by reflection. A field that does not
                // exist makes GetField return null and SetValue throw.
                for (int i = 1; i <= 11; i++)
                {
                    new GameObject("Enemy_Origin_pt" + i).transform.position = new Vector3(i * 10, 0, i);
                    typeof(EnemySpawner).GetField("enemy" + i).SetValue(spawner, Host.Prefab("enemy" + i));
                }
                break;
            case "ads":
                GameObject camera = new GameObject("Main Camera");
                camera.AddComponent<Camera>();
                camera.AddComponent<ScreenFade>().FadeOnLevelLoad = true;
                Host.Resources["Cube"] = Host.Prefab("Cube");
                // Game survives level loads, so rebuilding this scene after a load adds no second
                // Game, and BriteniaSDK.Init runs only once.
                if (GameObject.Find("Game") == null) Add<Game>("Game");
                break;
            case "comfort":
                ComfortWidget meter = Add<ComfortWidget>("ComfortWidget");
                foreach (int score in new int[] { 1, 5 })
                {
                    GameObject smiley = new GameObject("Smiley" + score);
                    smiley.AddComponent<MeshRenderer>().material = new Material((Shader)null);
                    // Added before ComfortSmily because that component's Awake runs inside
                    // AddComponent and looks up the GazeTimer then; the null-shader material gives
                    // that Awake a material to copy.
                    smiley.AddComponent<GazeTimer>();
                    ComfortSmily smily = smiley.AddComponent<ComfortSmily>();
                    smily.ParentMeter = meter;
                    smily.Score = score;
                }
                foreach (string reason in new string[] { "Nausea", "Dizziness" })
                {
                    GameObject bar = new GameObject(reason + "Bar");
                    bar.AddComponent<RectTransform>();
                    ComfortReason button = Add<ComfortReason>(reason);
                    button.Reason = reason;
                    button.GazeBar = bar.AddComponent<Image>();
                    button.GazeBar.enabled = false;
                    button.ParentMeter = meter;
                }
                // Game's Start calls BriteniaSDK.Init, which sets the Java class that
                // ComfortWidget reports through.
                Add<Game>("Game");
                break;
            default: throw new ArgumentException("no scene " + scene);
        }
    }

    /// <summary>
    /// An object with the component, an AudioSource where the code gets one, and its textures,
    /// clips, skin and styles set as blank placeholders named after their fields.
    /// </summary>
    static T Add<T>(string name) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        // Menu classes call GetComponent<AudioSource>() on a click, so the source goes on first.
        if (typeof(T).Name.StartsWith("Menu")) go.AddComponent<AudioSource>();
        T component = go.AddComponent<T>();
        // Only public instance fields are filled; private ones such as SW and SH, and the static
        // isQuit, are left alone.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (type == typeof(GUIStyle))
            {
                field.SetValue(component, Style(field.Name));
            }
            else if (type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(GUISkin))
            {
                UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
                placeholder.name = field.Name;
                field.SetValue(component, placeholder);
            }
            // Runs for every field, but only a GUISkin value gets a button style and six custom
            // styles named style0 to style5, covering indices 0 to 5 that the menus use.
            GUISkin skin = field.GetValue(component) as GUISkin;
            if (skin == null) continue;
            skin.button = Style("button");
            skin.customStyles = new GUIStyle[6];
            for (int i = 0; i < 6; i++) skin.customStyles[i] = Style("style" + i);
        }
        return component;
    }

    static GUIStyle Style(string name)
    {
        GUIStyle style = new GUIStyle();
        style.name = name;
        return style;
    }

    /// <summary>
    /// Runs one command; each but the printing ones and set runs at least one frame.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ');
        // rest is everything after the first word: "set Menu1.settingNew true" gives words[0]
        // "set" and rest "Menu1.settingNew true". Split(' ') keeps empty entries, so a double
        // space shifts the words.
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "tap": Host.TapPoint = new Vector2(Number(words[1]), Number(words[2])); break;
            case "key": Host.KeyPressed = (KeyCode)Enum.Parse(typeof(KeyCode), rest); break;
            case "wait": Host.Wait(Number(rest)); return;
            case "gui":
                foreach (string drawn in Host.Drawn) Console.WriteLine(drawn);
                return;
            case "set":
                string[] target = words[1].Split('.');
                foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
                {
                    // GetField with no flags finds public instance or static fields, so "set
                    // Menu1.isQuit true" also works. The text is converted to the field's type,
                    // here bool, for every matching component.
                    FieldInfo field = c.GetType().Name == target[0] ? c.GetType().GetField(target[1]) : null;
                    if (field != null) field.SetValue(c, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                }
                return;
            case "objects":
                foreach (GameObject go in Host.Objects)
                {
                    Image image = go.GetComponent<Image>();
                    Console.WriteLine(go.name + " " + go.transform.position + (image == null ? "" : " image "
                        + (image.enabled ? "enabled" : "disabled") + " offsetMax " + image.rectTransform.offsetMax));
                }
                return;
            case "destroy": UnityEngine.Object.Destroy(GameObject.Find(rest)); break;
            case "load": BriteniaSDK.Ads.LoadAd(rest); break;
            // Only "mono" selects Monoscopic; any other word, or none, gives VR.
            case "start": BriteniaSDK.Ads.StartAd(rest == "mono" ? EAdDisplayMode.Monoscopic : EAdDisplayMode.VR); break;
            case "fetch": BriteniaSDK.Ads.FetchAds(words[1], int.Parse(words[2]), Fetched); break;
            case "playlist": BriteniaSDK.Ads.LoadAd(_fetched); break;
            case "clear":
                if (rest == "") BriteniaSDK.Ads.ClearPlacementHistory();
                else BriteniaSDK.Ads.ClearPlacementHistory(rest);
                break;
            case "state":
                Dictionary<string, object> state = new Dictionary<string, object>();
                // The value's type comes from Value, so "state level 3" sends the int 3.
                state[words[1]] = Value(words[2]);
                BriteniaSDK.Analytics.SetGameState(state);
                break;
            case "fade":
                Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
                if (rest == "out") ScreenFade.GetCameraFadeObjects(camera).FadeOut();
                else if (rest == "in") ScreenFade.GetCameraFadeObjects(camera).FadeIn();
                else ScreenFade.ClearFades(camera);
                break;
            case "level": Application.LoadLevel(int.Parse(rest)); break;
            case "prefab": AsyncPrefabFromResource.Instantiate(rest); break;
            case "gaze":
                if (_gazed != null) _gazed.OnGazeEnd();
                // A name no object has makes Find return null and GetComponent throw; Main prints
                // the error.
                _gazed = GameObject.Find(rest).GetComponent<GazeTimerUIButton>();
                _gazed.OnGazeBegin();
                break;
            case "away":
                if (_gazed != null) _gazed.OnGazeEnd();
                _gazed = null;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Host.Frame(Host.Step);
    }

    static float Number(string text)
    {
        // Invariant culture, so "2.5" parses the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An int, a float, a bool or else a string.
    /// </summary>
    static object Value(string text)
    {
        int i;
        float f;
        bool b;
        // Tried in this order, so "5" stays an int, "5.5" and "1e3" become floats, "True" becomes
        // a bool and "abc" stays a string.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(text, out b)) return b;
        return text;
    }

    static void Fetched(Ad[] ads, string placementID)
    {
        _fetched = ads;
        foreach (Ad ad in ads)
        {
            Sprite thumbnail = ad.GetThumbnail(EThumbnailSize.Small);
            Console.WriteLine("ad " + ad.AppName + ": " + ad.AppDescription + "; flags " + string.Join(", ", ad.AppFlags)
                + "; thumbnail " + thumbnail.texture.width + "x" + thumbnail.texture.height);
        }
    }
}

/// <summary>
/// The game's own script in the ads and comfort scenes: starts the plug-in and prints the Ads
/// events. It lives on across levels.
/// </summary>
public class Game : MonoBehaviour
{
    void Awake()
    {
        // Keeps this script and its handlers through level loads; the ads scene's rebuild check
        // depends on this.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Start runs after the scene's Awake calls. Init must come before the handlers below,
        // since it creates BriteniaSDK.Ads.
        BriteniaSDK.Init();
        BriteniaSDK.Ads.OnAdReady += () => print("OnAdReady");
        BriteniaSDK.Ads.OnAdError += error => print("OnAdError " + error);
        BriteniaSDK.Ads.OnAdComplete += result => print("OnAdComplete BillableCriteriaMet=" + result.BillableCriteriaMet);
    }
}
