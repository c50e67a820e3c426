/*
 * Draws a full-screen main menu with Unity's immediate-mode GUI, and picks one of three views each
 * frame: a quit prompt, a settings dialog, or the main screen with play and settings buttons.
 * Music and sound on/off are kept as "True"/"False" strings in PlayerPrefs. Start normalizes those
 * strings, the settings dialog flips them, and Update reads MusicOn every frame to pause or resume
 * audio. The static isQuit is set by the Escape key and takes precedence over isSetting in OnGUI.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Menu : MonoBehaviour
{
    public Texture settingClose;
    public Texture spalsh;
    public Texture settingDialog;
	private bool isSetting;
	private bool isClicked;
    public Texture musicOnText;
    public Texture musicOffText;
    public Texture texSoundOn;
    public Texture texSoundOff;
    public Texture NoButtonTexture;
    public Texture texYes;
	public Texture texQuit;
	public Texture Background;
    private Texture soundPop;
    public Texture closebuttondialog;
    public GUISkin mySkin;
	private float SW;
	private float SH;
	private bool soundSetting;
    [System.NonSerialized]
    public static bool isQuit = false;
	private bool istexTryMe;
    public AudioClip buttonClick;
	public bool closeDialog = true;

	public Menu()
    {
		istexTryMe = true;
	}

	public virtual void Start()
    {
		// Screen size is cached once here, so every rect in OnGUI is a fraction of the size at
		// start. For example, on 1920x1080 the quit dialog sits at (480, 324) and is 960 wide. A
		// later resize is not picked up.
		SW = Screen.width;
		SH = Screen.height;
		// Resets the time scale to 1, so timing in this scene runs at normal speed even if it was
		// changed before.
		Time.timeScale = 1;
        // Only an exact "False" is kept. A missing, empty or other value becomes "True", so music
        // and sound default to on.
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

	public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
		{
			isQuit = true;
		}
        
        // Only Start and the settings dialog write this key, and both write only "True" or
        // "False", so exactly one of these two branches applies each frame. Pausing AudioListener
        // silences all audio, not only this object's AudioSource.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioListener.pause = false;
            GetComponent<AudioSource>().enabled = true;
        }
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            AudioListener.pause = true;
            GetComponent<AudioSource>().enabled = false;
        }
	}

	public virtual void OnGUI()
    {
		GUI.DrawTexture(new Rect(0, 0, SW, SH), spalsh);
		GUI.skin = mySkin;
		// Because of the else-if chain, the quit prompt hides the settings dialog. Escape sets
		// isQuit even while settings is open.
		if (isQuit)
        {
			print("pressed");
			GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.3f, SW * 0.5f, SH * 0.421f), texQuit);
			// Both the width and the height of these buttons scale with SH, so their shape stays
			// fixed across aspect ratios.
			if (GUI.Button(new Rect(SW * 0.27f, SH * 0.618f, SH *0.125f, SH *0.065f), NoButtonTexture))
			{
                Application.Quit();
            }
			if (GUI.Button(new Rect(SW * 0.65f, SH * 0.62f, SH *0.125f, SH *0.065f), texYes))
			{
				isQuit = false;
			}
			print("Yes button clicked");
		}
		else if (isSetting)
		{
            GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.3f, SW * 0.5f, SH * 0.421f), settingDialog);
            // The texture shows the current state, and clicking it saves the opposite value.
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                if (GUI.Button(new Rect(SW * 0.39f, SH * 0.54f, SW * 0.1f, SH * 0.13f), musicOnText, mySkin.customStyles[0]))
                {
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();
                }
            }
            else if (GUI.Button(new Rect(SW * 0.39f, SH * 0.54f, SW * 0.1f, SH * 0.13f), musicOffText, mySkin.customStyles[0]))
            {
                PlayerPrefs.SetString("MusicOn", "True");
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                if (GUI.Button(new Rect(SW * 0.54f, SH * 0.54f, SW * 0.1f, SH * 0.13f), texSoundOn, mySkin.customStyles[0]))
                {
                    PlayerPrefs.SetString("SoundOn", "False");
                    PlayerPrefs.Save();
                }
            }
            else if (GUI.Button(new Rect(SW * 0.54f, SH * 0.54f, SW * 0.1f, SH * 0.13f), texSoundOff, mySkin.customStyles[0]))
            {
                PlayerPrefs.SetString("SoundOn", "True");
                PlayerPrefs.Save();
            }
            // This close button has an empty label, and its look comes from customStyles[4]. The
            // skin needs at least five custom styles, because indices 0, 1, 3 and 4 are used.
            if (GUI.Button(new Rect(SW * 0.7f, SH * 0.32f, SW * 0.05f, SH * 0.054f), string.Empty, mySkin.customStyles[4]))
            {
                isSetting = false;
            }
        }
		else
		{
            GUI.DrawTexture(new Rect(0, 0, SW, SH), Background);
			if (GUI.Button(new Rect(SW * 0.12f, SH * 0.58f, SW * 0.18f, SH * 0.1f), string.Empty, mySkin.customStyles[3]))
			{
				isSetting = true;
			}
            // The click sound plays only when SoundOn is "True". The scene is then loaded by name,
            // so "demo6" must be in the build's scene list.
            if (GUI.Button(new Rect(SW * 0.12f, SH * 0.43f, SW * 0.18f, SH * 0.1f), string.Empty, mySkin.customStyles[1]))
            {
                if(PlayerPrefs.GetString("SoundOn") == "True")
                    GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
                Application.LoadLevel("demo6");
            }
        }
	}

	public virtual void LoadMyResources() {
		// Resources.Load searches Resources folders by path and gives null when nothing matches.
		soundPop = (Texture)(Resources.Load("pop up", typeof(Texture)));
		closebuttondialog = (Texture)(Resources.Load("close", typeof(Texture)));
	}

	/// <summary>
	/// Shows Android's large activity indicator and then yields. This only has an effect when it is
	/// run as a coroutine.
	/// </summary>
	public virtual IEnumerator Load() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}

	public virtual void Main() {
	}
}
