/*
 * Draws the title menu with Unity's immediate-mode GUI and keeps the music and sound switches in
 * PlayerPrefs as the strings "True" and "False". Start records the screen size and normalises both
 * keys. Update turns Escape into the static quit flag and sets the global listener volume from
 * MusicOn. OnGUI draws the settings dialog while settingNew is set; otherwise it draws the menu,
 * or the quit dialog while isQuit is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu1 : MonoBehaviour
{

    public Texture musicOnText, musicOffText, texSoundOn, texSoundOff, texQuit, BG, Name, soundPop, closebuttondialog;
    public GUISkin mySkin;
    public GameObject textur;
    /// <summary>
    /// Every Rect in OnGUI is a fraction of these. On a 1280x720 screen, the play button at
    /// (SW*.08, SH*.2, SW*.16, SH*.2) becomes x 102.4, y 144, 204.8 by 144 pixels.
    /// </summary>
    float SW;
    float SH;
    bool soundSetting;
    public Texture texNo, texYes;


    /// <summary>
    /// Static, so all Menu1 instances share one flag, and it keeps its value across scene loads;
    /// Escape toggles it and the quit dialog's texYes button clears it.
    /// </summary>
    public static bool isQuit;
    bool istexTryMe;
    public Texture helpImg;
    public bool helpButton;
    public AudioClip buttonClick;
    public bool closeDialog;
    public bool settingNew;
    public Texture soundDialogue;
    public Texture closeBtn;
    Rect rectTryMe;

    #region External
    public Menu1()
    {
        istexTryMe = true;
        closeDialog = true;
    }
    #endregion

    #region Inherited
    public void Start()
    {
        // Screen size is read once, at start. Every Rect in OnGUI scales from this size and
        // does not follow later resolution or orientation changes.
        SW = Screen.width;
        SH = Screen.height;
        rectTryMe = new Rect(0, Screen.height - Screen.height * .256f, Screen.height * .256f, Screen.height * .256f);
        // timeScale is global and outlives scene loads, so this restores normal speed whatever
        // scale another scene left.
        Time.timeScale = 1;

        // Only an exact "False" stays off. A missing key, which GetString reads as an empty
        // string, or any other text is rewritten as "True", so music starts on by default; SoundOn
        // below follows the same rule.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }

        LoadMyResources();
    }
    public void onModuleFailedEvent()
    {
    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            isQuit = !isQuit;
        // Read every frame, so a switch in the settings dialog mutes or restores all audio one
        // frame later.
        if (PlayerPrefs.GetString("MusicOn") == "True")
            AudioListener.volume = 1f;
        if (PlayerPrefs.GetString("MusicOn") == "False")
            AudioListener.volume = 0;

    }
    public void OnGUI()
    {

        GUI.skin = mySkin;

        if (settingNew)
        {
            GUI.DrawTexture(new Rect(SW * .1f, SH * .1f, SW * .7f, SH * .7f), soundDialogue);
            GUI.depth = 0;
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                // A transparent styled button and a button showing the current state's texture
                // share one rect, and a click on either flips the key. Because || short-circuits,
                // the second is not drawn on a frame when the first was clicked.
                if (GUI.Button(new Rect(SW * .6f, SH * .28f, SW * .09f, SH * .13f), "", mySkin.customStyles[0]) || GUI.Button(new Rect(SW * .6f, SH * .28f, SW * .09f, SH * .13f), musicOnText))
                {
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();
                }
            }
            else if (GUI.Button(new Rect(SW * .6f, SH * .28f, SW * .09f, SH * .13f), "", mySkin.customStyles[0]) || GUI.Button(new Rect(SW * .6f, SH * .28f, SW * .09f, SH * .13f), musicOffText))
            {
                GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
                PlayerPrefs.SetString("MusicOn", "True");
                PlayerPrefs.Save();
            }

            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                if (GUI.Button(new Rect(SW * .6f, SH * .58f, SW * .09f, SH * .13f), "", mySkin.customStyles[0]) || GUI.Button(new Rect(SW * .6f, SH * .58f, SW * .09f, SH * .13f), texSoundOn))
                {
                    PlayerPrefs.SetString("SoundOn", "False");
                    PlayerPrefs.Save();
                }
            }
            else if (GUI.Button(new Rect(SW * .6f, SH * .58f, SW * .09f, SH * .13f), "", mySkin.customStyles[0]) || GUI.Button(new Rect(SW * .6f, SH * .58f, SW * .09f, SH * .13f), texSoundOff))
            {
                GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
                PlayerPrefs.SetString("SoundOn", "True");
                PlayerPrefs.Save();
            }
            if (GUI.Button(new Rect(SW * .9f, SH * .1f, SW * .05f, SH * .05f), closeBtn))
            {
                settingNew = false;
            }
        }

        else


            if (!isQuit)
            {
                if (GUI.Button(new Rect(SW * .863f, SH * .3f, SW * .09f, SH * .13f), "", mySkin.customStyles[5]))
                {
                    helpButton = true;
                }
                GUI.DrawTexture(new Rect(SW * .3f, SH * .05f, SW * .5f, SH * .2f), Name);
                GUI.DrawTexture(new Rect(SW * 0, SH * 0, SW * .28f, SH * 1), BG);
                if (GUI.Button(new Rect(SW * .08f, SH * .2f, SW * .16f, SH * .2f), "", mySkin.customStyles[1]))
                {
                    StartCoroutine(Load());
                    // StartCoroutine runs Load up to its first yield at once, so the activity
                    // indicator starts before this synchronous load of build index 1.
                    Application.LoadLevel(1);
                }
                // The button is drawn before the platform test, so in the Windows editor it still
                // shows but a click opens nothing.
                if (GUI.Button(new Rect(SW * .06f, SH * .4f, SW * .18f, SH * .11f), "", mySkin.customStyles[4]) && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=QuadeTix+Studios");
                }
                if (GUI.Button(new Rect(SW * .11f, SH * .52f, SW * .09f, SH * .13f), "", mySkin.customStyles[3]))
                {
                    Application.OpenURL("http://www.facebook.com/sharer.php?u='https://play.google.com/store/apps/details?id=com.quadetix.zombiestormbulletapocalypse");
                }

            }

            else
            {
                // Both buttons take their width from SH as well as their height, so they keep a
                // 0.15 by 0.2 screen-height shape on any aspect ratio.
                GUI.DrawTexture(new Rect(SW * .2f, SH * .2f, SW * .6f, SH * .6f), texQuit);
                if (GUI.Button(new Rect(SW * .28f, SH * .65f, SH * .15f, SH * .2f), texNo, mySkin.customStyles[0]))
                    Application.Quit();

                if (GUI.Button(new Rect(SW * .66f, SH * .66f, SH * .15f, SH * .2f), texYes, mySkin.customStyles[0]))
                    isQuit = false;

                print("Yes button clicked");
            }
    }
    public void LoadMyResources()
    {

    }
    public IEnumerator Load()
    {

        // Runs until its one yield: it starts the large activity indicator, then waits zero
        // seconds and ends with nothing left to do.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0f);
    }
    public void Main()
    {

    }
    #endregion

}
