/*
 * Runs the main menu: chooses which start buttons to show from saved state, starts new or
 * continued games through LevelLoader, and edits settings. Settings are kept in working fields
 * loaded from GameSaver; the arrow buttons change them and refresh the labels, Save writes them
 * and reloads the menu, and Back restores the saved values. Loaded settings also set the music
 * volume and the language index that Localization reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSceneScript : MonoBehaviour 
{
    public GameObject buttonNewGame;
    public GameObject buttonNewGameOnly;
	public GameObject buttonContinue;
	public GameObject buttonX;

	public Text languageText;
	public GameObject controlButtonsText;
    public GameObject controlButtonsAcceleometerText;
    public GameObject controlButtonsWheelText;
	public Text musicText;

	public GameObject mainPanel;
	public GameObject settingsPanel;
    public GameObject clickSound;

    private int cLanguage;
    private int cControls;
    private int cMusic;

    void OnEnable()
    {
        Instantiate(clickSound);
        LoadSettings(GameSaver.LoadSettings());
		// The exit button is shown only on Android.
		if (Application.platform != RuntimePlatform.Android)
			buttonX.SetActive(false);
		// Without a saved game only the new-game-only button remains; otherwise that button is
		// hidden and new game and continue stay.
		if (GameSaver.LoadContinue()==0)
        {
            buttonNewGame.SetActive(false);
            buttonContinue.SetActive(false);
        }
        else
        {
            buttonNewGameOnly.SetActive(false);
        }
    }
    
    public void ButtonNewGame()
    {
        ClickSound.Click();
        GameSaver.SaveNewGame();
        // Clears progress, then keeps the music object alive across the scene load.
        DontDestroyOnLoad(GameObject.Find("music"));
        LevelLoader.LoadLevel("CarShopScene");
    }

    public void ButtonContinue()
    {
        ClickSound.Click();
        // Saves with a nonzero isBegin resume in MainLevel; others return to the car shop.
        if (PlayerPrefs.GetInt("isBegin",0) != 0)
        {
            LevelLoader.LoadLevel("MainLevel");
        }
        else
        {
            LevelLoader.LoadLevel("CarShopScene");
        }
    }

	public void ButtonSettings () 
	{
        ClickSound.Click();
		mainPanel.SetActive (false);
		settingsPanel.SetActive (true);
        
        LoadSettings(GameSaver.LoadSettings());
        SetSettings();
	}
    public void ButtonX()
    {
		com.apptutti.ad.SuperSDK.getInstance ().exit ();
    }

    //settings

    public void LoadSettings(int[] a)
    {
        cLanguage = a[0];
        cControls = a[1];
        cMusic = a[2];

        // Volume is a tenth of the music level, e.g. 7 gives 0.7; the object named music must
        // exist.
        GameObject.Find("music").GetComponent<AudioSource>().volume = 0.1f * cMusic;
		Localization.cLanguage=cLanguage;
    }
    public void SetSettings()
    {
        if (cLanguage == 0)
        {
            languageText.text = "english";
        }
        if (cLanguage == 1)
        {
            languageText.text = "русский";
        }
        if (cLanguage == 2)
        {
            languageText.text = "deutsch";
        }

        if (cLanguage == 3)
        {
            languageText.text = "中文";
        }

        if (cControls == 0)
        {
			controlButtonsText.SetActive(true);
            controlButtonsAcceleometerText.SetActive(false);
            controlButtonsWheelText.SetActive(false);
        }
        if (cControls == 1)
        {
            controlButtonsText.SetActive(false);
            controlButtonsAcceleometerText.SetActive(true);
            controlButtonsWheelText.SetActive(false);
        }
        if (cControls == 2)
        {
            controlButtonsText.SetActive(false);
            controlButtonsAcceleometerText.SetActive(false);
            controlButtonsWheelText.SetActive(true);
        }

        musicText.text = cMusic.ToString();
    }

    public void ButtonLanguage(int a)
    {
        ClickSound.Click();
        // Steps wrap around, so moving past 3 returns to 0 and below 0 returns to 3.
        cLanguage += a;
        if (cLanguage > 3)
        {
            cLanguage = 0;
        }
        if (cLanguage < 0)
        {
            cLanguage = 3;
        }
        SetSettings();
    }
    public void ButtonControls(int a)
    {
        ClickSound.Click();
        // Cycles 0–2 with the same wrap-around; each value activates one of the three control
        // labels.
        cControls += a;
        if (cControls > 2)
        {
            cControls = 0;
        }
        if (cControls < 0)
        {
            cControls = 2;
        }
        SetSettings();
    }
    public void ButtonMusic(int a)
    {
        ClickSound.Click();
        // Music is clamped to 0–10 instead of wrapping; only the label changes until the settings
        // are saved.
        cMusic += a;
        if (cMusic > 10)
        {
            cMusic = 10;
        }
        if (cMusic < 0)
        {
            cMusic = 0;
        }
        SetSettings();
    }
    public void ButtonSaveSettings()
    {
        ClickSound.Click();
        GameSaver.SaveSettings(cLanguage, cControls, cMusic);
        GameObject.Find("music").GetComponent<AudioSource>().volume = 0.1f * cMusic;
		Localization.cLanguage=cLanguage;
        // Reloading the menu scene lets Localization components run again with the new language.
        LevelLoader.LoadLevel("MenuScene");
    }
    public void ButtonBack()
    {
        ClickSound.Click();
        // Reloading the saved values discards unsaved changes and resets volume and language to
        // them.
        LoadSettings(GameSaver.LoadSettings());
        settingsPanel.SetActive(false);
        mainPanel.SetActive(true);
    }
    //other

    public void BtnF()
    {
        ClickSound.Click();
		Application.OpenURL("http://m.facebook.com/sharer.php?u=http://www.truckgames.example/big-truck-hero/");
    }
    public void BtnT()
    {
        ClickSound.Click();
		Application.OpenURL("http://twitter.com/intent/tweet?text=http://www.truckgames.example/big-truck-hero/");
    }
    public void BtnV()
    {
        ClickSound.Click();
		Application.OpenURL("http://vk.com/share.php?url=http://www.truckgames.example/big-truck-hero/");
    }
    public void BtnMoreGames()
    {
        ClickSound.Click();
		// Android opens a store developer page; every other platform opens a different store page.
		if (Application.platform == RuntimePlatform.Android) 
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		} 
		else 
		{
			Application.OpenURL ("https://itunes.apple.com/us/artist/example-developer/id0000000000");
		}
    }


}
