/*
 * Draws a second layout of the title menu with the same PlayerPrefs music and sound keys, Escape
 * quit toggle and per-frame volume as Menu1, but with its own static isQuit. OnGUI checks
 * helpButton first; while it is set, a full-screen help image and its close button replace
 * everything else. Otherwise it draws the BG banner and then the settings dialog, the menu or the
 * quit dialog. Here the menu itself has buttons that open settings and help.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu2 : MonoBehaviour
{

    public Texture musicOnText, musicOffText, texSoundOn, texSoundOff, texQuit, BG, soundPop, closebuttondialog;
    public GUISkin mySkin;
    public GameObject textur;
    float SW;
    float SH;
    bool soundSetting;

    /// <summary>
    /// A separate static from Menu1.isQuit; only Menu2 instances share it.
    /// </summary>
    public static bool isQuit;
    bool istexTryMe;
    public AudioClip buttonClick;
    public bool closeDialog;
    public bool settingNew;
    public Texture soundDialogue;
    public Texture closeBtn;
    public Texture helpImg;
    public bool helpButton;
    Rect rectTryMe;

    #region External
    public Menu2()
    {
        istexTryMe = true;
        closeDialog = true;
    }
    #endregion

    #region Inherited
    public void Start()
    {
        // Taken once. Every Rect below is a fraction of this size, so later resolution or
        // orientation changes are not followed.
        SW = Screen.width;
        SH = Screen.height;
        rectTryMe = new Rect(0, Screen.height - Screen.height * .256f, Screen.height * .256f, Screen.height * .256f);
        // timeScale is global and survives scene loads, so this restores normal speed whatever
        // scale an earlier scene left.
        Time.timeScale = 1;

        // An exact "False" stays. A missing key, read as an empty string, or any other text
        // becomes "True", so music and, below, sound start on.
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
        loadDisplayAd();
        LoadMyResources();
    }
    public void onModuleFailedEvent()
    {
    }
    public void loadDisplayAd()
    {
    }
    public void Update()
    {
        // Runs even while help or settings are shown, so the flag can flip unseen and the quit
        // dialog appears once those close.
        if (Input.GetKeyDown(KeyCode.Escape))
            isQuit = !isQuit;
        // Applied every frame, so a settings click changes the volume on the next Update.
        if (PlayerPrefs.GetString("MusicOn") == "True")
            AudioListener.volume = 1f;
        if (PlayerPrefs.GetString("MusicOn") == "False")
            AudioListener.volume = 0;

    }

    public void OnGUI()
    {
        // Help has priority over every other screen, and the close button is its only control.
        if (helpButton)
        {
            GUI.DrawTexture(new Rect(SW * 0, SH * 0, SW * 1, SH * 1), helpImg);
            if (GUI.Button(new Rect(SW * .9f, SH * .05f, SW * .05f, SH * .05f), "", mySkin.customStyles[5]))
            {
                helpButton = false;
            }


        }
        else
        {

            // Drawn before GUI.skin is assigned and under every screen but help, so the banner
            // stays behind the settings and quit dialogs.
            GUI.DrawTexture(new Rect(SW * .15f, SH * .04f, SW * .7f, SH * .2f), BG);

            GUI.skin = mySkin;

            if (settingNew)
            {
                GUI.DrawTexture(new Rect(SW * .15f, SH * .1f, SW * .7f, SH * .7f), soundDialogue);
                GUI.depth = 0;
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    // A transparent styled button and a state-texture button share the rect, and a
                    // click on either flips the key; || skips drawing the second on a clicked
                    // frame.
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
                if (GUI.Button(new Rect(SW * .77f, SH * .17f, SW * .05f, SH * .05f), "", mySkin.customStyles[5]))
                {
                    settingNew = false;
                }
            }

            else if (!isQuit)
            {

                // closeDialog starts true from the constructor unless the Inspector overrides it.
                // The && skips the button once the flag is false, so one click removes it for
                // good.
                if (closeDialog && GUI.Button(new Rect(SW * .73f, SH * .21f, SW * .04f, SH * .06f), "", mySkin.customStyles[0]))
                {
                    closeDialog = false;
                    soundSetting = false;
                }

                if (GUI.Button(new Rect(SW * .89f, SH * .03f, SW * .09f, SH * .13f), "", mySkin.customStyles[2]))
                {
                    settingNew = true;
                }
                if (GUI.Button(new Rect(SW * .01f, SH * .03f, SW * .09f, SH * .13f), "", mySkin.customStyles[3]))
                {
                    helpButton = true;
                }

                if (GUI.Button(new Rect(SW * .4f, SH * .5f, SW * .16f, SH * .2f), "", mySkin.customStyles[1]))
                {

                    // StartCoroutine runs Load up to its first yield at once, so the activity
                    // indicator starts before this synchronous load of build index 1.
                    StartCoroutine(Load());
                    Application.LoadLevel(1);
                }

                if (GUI.Button(new Rect(SW * .4f, SH * .7f, SW * .22f, SH * .11f), "", mySkin.customStyles[4]) && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=QuadeTix+Studios");
                }

            }

            else
            {

                GUI.DrawTexture(new Rect(SW * .15f, SH * .1f, SW * .7f, SH * .7f), texQuit);

                // Both quit buttons size from SH alone. On 1280x720 the left one sits at x 256, y
                // 440.64 and is 90 by 72 pixels; it exits the application, and the right one
                // returns to the menu.
                if (GUI.Button(new Rect(SW * .2f, SH * .612f, SH * .125f, SH * .1f), "", mySkin.customStyles[0]))
                    Application.Quit();

                if (GUI.Button(new Rect(SW * .7f, SH * .612f, SH * .125f, SH * .1f), "", mySkin.customStyles[0]))
                    isQuit = false;

                print("Yes button clicked");
            }
        }
    }
    public void LoadMyResources()
    {

    }
    public IEnumerator Load()
    {

        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0f);
    }
    public void Main()
    {

    }
    #endregion
}
