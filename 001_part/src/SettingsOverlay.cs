/*
 * Draws a settings button in the top-right corner; pressing it opens a sound dialog whose buttons
 * flip the "MusicOn" and "SoundOn" PlayerPrefs strings between "True" and "False". Start applies
 * the same normalization as the main menu, turning anything but "False" into "True". All rects are
 * computed each frame from the live Screen size.
 */
using System;
using UnityEngine;

[Serializable]
public class SettingsOverlay : MonoBehaviour
{
	public Menu1 menu1;
	public AudioSource music;
	public Texture sound;
	public Texture music1;
	public Texture TextureButton;
	public Texture TextureButton1;
	public Texture debutton;
	public Texture demusic;
	public GUISkin guiSkin;
	public Texture PlayButtonIcon;
	public GUIStyle play;
	public Texture settings;
	public Texture closeBtn;
	public bool issetting;
	public Texture soundDialogue;
	[NonSerialized]
	public static bool isQuit = false;

	public virtual void Awake() {
		TextureButton = sound;
		TextureButton1 = music1;
	}

	public virtual void Start() {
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
	}

	public virtual void OnGUI() {
		GUI.skin = guiSkin;
		if (issetting)
		{
			// Screen.width and Screen.height are ints, so dividing by an integer truncates. On
			// 1280x720, x is 1280/3.5 ≈ 365.7, while y is exactly 720/4 = 180.
			GUI.DrawTexture(new Rect((Screen.width / 3.5f), (Screen.height / 4), (Screen.width / 2), (Screen.height / 2)), soundDialogue);
			if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                if (GUI.Button(new Rect((Screen.width / 1.63f), (Screen.height / 2), (Screen.width / 6), (Screen.height / 6)), music1))
                {
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();
                }
            }
			else if (GUI.Button(new Rect(Screen.width / 1.63f, Screen.height / 2, (Screen.width / 6), (Screen.height / 6)), demusic))
			{
                PlayerPrefs.SetString("MusicOn", "True");
				PlayerPrefs.Save();
				}
             if (PlayerPrefs.GetString("SoundOn") == "True")
             {
            if (GUI.Button(new Rect((Screen.width / 2.9f), (Screen.height / 2), (Screen.width / 6), (Screen.height / 6)), sound))
            {
                PlayerPrefs.SetString("SoundOn", "False");
				PlayerPrefs.Save();
            }
             }
            else if (GUI.Button(new Rect(Screen.width / 2.9f, Screen.height / 2, (Screen.width / 6), (Screen.height / 6)), debutton))
            {
				PlayerPrefs.SetString("SoundOn", "True");
				PlayerPrefs.Save();
            }
            // GUI.skin refers to the guiSkin asset itself, so this replaces its button style.
            // Every later GUI.Button drawn with that skin, in this frame and later ones, uses the
            // play style.
            GUI.skin.button = play;
			// An automatically laid-out button is placed at the top-left of the screen, and its
			// click result is not read.
			GUILayout.Button(PlayButtonIcon);
			// This uses the same rect as the settings button, so close takes its place. On
			// 1280x720 that is x ≈ 1084.7 and y = 720/22 = 32 after truncation.
			if (GUI.Button(new Rect((Screen.width / 1.18f), Screen.height / 22, (Screen.width / 5.5f), (Screen.height / 5.5f)), closeBtn))
			{
				issetting = false;
			}
		}
		else
		{
			if (GUI.Button(new Rect((Screen.width / 1.18f), Screen.height / 22, (Screen.width / 5.5f), (Screen.height / 5.5f)), settings))
			{
				issetting = true;
				// Writes the negation of this class's isQuit into Menu1.isQuit. With isQuit still
				// at its initial false, that writes true.
				Menu1.isQuit = !isQuit;
			}
		}
	}

	public virtual void Main() {
	}
}
