/*
 * Drives the in-game HUD and pause, mission and shop panels for the driving scene, exposing static
 * helpers that other scripts call through the single instance set in Awake. Panels are looked up
 * by GameObject name in the panels list, and each button handler pairs a click sound with pause
 * changes, panel switches, saves or scene loads. Money updates flash a coloured delta label
 * through a restartable coroutine. Reward ad results arrive as JSON, and a success adds 2000 to
 * saved money and shows a popup that Update hides after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class GameMenu : MonoBehaviour 
{
    /// <summary>
    /// Static handle used by every static helper below; it is null until Awake runs, so those
    /// helpers must not be called earlier.
    /// </summary>
    public static GameMenu instance;
    public List<GameObject> panels;

	public Text missionTimer;
	public Text carSpeed;
	public Text playerMoney;
    public Text missionHealth;
    public Text missionHealth1;
	public Text textAddMoney;
    public Text textDMoney;
    public Text textFMoney;
    public GameObject mapCanvas;
    public AudioClip addMoneySound;
    public AudioClip winSound;
    public AudioClip fSound;
    public GameObject clickSound;
    public GameObject rewardButton;

    public GameObject onRewardFail;
    public GameObject onRewardSuccess;
    private float timerSuccess;
    private float timerFail;

    public void Awake()
    {
        instance = this;
    }
		
    void Start()
    {
        // For displayStatus 0 or 1 the reward button is hidden; any other value leaves it as
        // placed in the scene.
        if (AdManager.displayStatus == 0)
        {
            if (rewardButton != null)
            {
                rewardButton.SetActive(false);
            }

        }

		if (AdManager.displayStatus == 1) {

			if (rewardButton != null) {
				rewardButton.SetActive (false);
			}

		}
    }

	public void OnEnable()
	{
		Instantiate (clickSound);
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ButtonPause ();
		}

        // Each popup counts its own seconds while active and hides itself once it reaches 1;
        // Time.deltaTime is scaled, so this runs far slower while PauseGame(true) is in effect.
        if (onRewardFail != null && onRewardSuccess != null)
        {
            if (onRewardSuccess.activeInHierarchy)
            {
                timerSuccess += Time.deltaTime;
                if (timerSuccess >= 1f)
                {
                    onRewardSuccess.SetActive(false);
                    timerSuccess = 0f;
                }
            }


            if (onRewardFail.activeInHierarchy)
            {
                timerFail += Time.deltaTime;
                if (timerFail >= 1f)
                {
                    onRewardFail.SetActive(false);
                    timerFail = 0f;
                }
            }
        }
	}

    public void Reward()
    {
		com.apptutti.ad.SuperSDK.getInstance().instl(this.transform.name);

    }

	/// <summary>
	/// The payload must have a boolean "result" and a string "state"; only true together with
	/// "click" counts as success, and any other combination shows the fail popup.
	/// </summary>
	void FzInertADResult(string json){
		JsonData jsonData = JsonMapper.ToObject(json);
		bool isSuccess =(bool) jsonData ["result"];
		string status =(string) jsonData ["state"];
		Debug.Log (status);
		
		if( isSuccess && status == "click")
		{
			Debug.Log("reward complete!");
            // Showing one popup hides the other and resets its timer, so only one is visible at a
            // time.
            onRewardFail.SetActive(false);
            timerFail = 0f;
            onRewardSuccess.SetActive(true);
			// Reads saved money rather than the HUD text, e.g. 16000 saved becomes 18000, which is
			// written back and displayed.
			int m =  GameSaver.LoadPlayerMoney();
			m += 2000;
			GameSaver.SavePlayerMoney(m);
			playerMoney.text = m.ToString();

		}
		else
		{
			Debug.Log("show inert fail");
            onRewardSuccess.SetActive(false);
			timerSuccess = 0f;
            onRewardFail.SetActive(true);
		}
	}

    /// <summary>
    /// Activates only the first panel whose name equals s; if nothing matches, nothing happens, and
    /// three names also play a sound or request an ad first.
    /// </summary>
    public static void ShowPanel(string s)
	{
		foreach (GameObject g in instance.panels) {
			if (g.name == s) {
                if (s == "DoneMissionPanel")
                {
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.winSound);
					AdManager.Instance.ShowAd();
                }
				if (s == "FMissionPanel")
				{
					instance.GetComponent<AudioSource>().PlayOneShot(instance.fSound);
					AdManager.Instance.ShowAd();
				}

				if (s == "MissionPanel") {
					if (AdManager.displayStatus == 2 || AdManager.displayStatus == 3)
					{
						AdManager.Instance.ShowAd();
					}

				}

				g.SetActive (true);
				break;
			}
		}
	}
	public static void HidePanel(string s)
	{
		foreach (GameObject g in instance.panels) 
		{
			if (g.name == s) 
			{
				g.SetActive (false);
				break;
			}
		}
	}

    //menu

    public void ButtonOk()
    {
        // The mission panel is closed only after the current mission has been told the choice.
        ClickSound.Click();
        MissionScript.currentMission.TakeMission();
        HidePanel("MissionPanel");
    }
	public void ButtonC()
    {
        ClickSound.Click();
        MissionScript.currentMission.NoTakeMission();
        HidePanel("MissionPanel");
    }
    public void ButtonDContinue()
    {
        ClickSound.Click();
        // Unpausing before AddMoney matters: its coroutine waits with scaled time, which at the
        // paused scale of 0.001 would stretch the two-second flash to about 2000 seconds.
        PauseGame(false);
        HidePanel("DoneMissionPanel");
		AddMoney(MissionScript.doneMissionMoney);
    }
    public void ButtonCSYes()
    {
        ClickSound.Click();
        MyGameManager.SaveGame();
        PauseGame(false);
        MyGameManager.SaveGame();
        LevelLoader.LoadLevel("CarShopScene");
    }
    public void ButtonCSNo()
    {
        PauseGame(false);
        HidePanel("CarShopPanel");
    }

    public void ButtonPause()
    {
        ClickSound.Click();
        MyGameManager.SaveGame();
        FindObjectOfType<RCCMobileButtons>().HideWheel();

        PauseGame(true);
        ShowPanel("PausePanel");

        AdManager.Instance.ShowAd();
       
        // A missionType other than 1, 2 or 3 leaves all three type subpanels in their previous
        // state.
        if (MyGameManager.isMissionStart)
        {
            HidePanel("PanelPFree");
            ShowPanel("PanelPMission");
            if (MissionScript.currentMission.missionType == 1)
            {
                ShowPanel("PanelPMType1");
                HidePanel("PanelPMType2");
                HidePanel("PanelPMType3");
            }
            if (MissionScript.currentMission.missionType == 2)
            {
                ShowPanel("PanelPMType2");
                HidePanel("PanelPMType1");
                HidePanel("PanelPMType3");
            }
            if (MissionScript.currentMission.missionType == 3)
            {
                ShowPanel("PanelPMType3");
                HidePanel("PanelPMType1");
                HidePanel("PanelPMType2");
            }
        }
        else
        {
            ShowPanel("PanelPFree");
            HidePanel("PanelPMission");
        }
    }
    public void ButtonPResume()
    {
        ClickSound.Click();
        FindObjectOfType<RCCMobileButtons>().ShowWheel();

        PauseGame(false);
        HidePanel("PausePanel");
    }
	public void ButtonPCancel()
    {
        ClickSound.Click();
        MissionScript.currentMission.CancelMission();
        HidePanel("PausePanel");
        ShowPanel("FMissionPanel");
    }
	public void ButtonFContinue()
    {
        ClickSound.Click();
        PauseGame(false);
        HidePanel("FMissionPanel");
    }

    public void ButtonBase()
    {
		if (AdManager.displayStatus == 2 || AdManager.displayStatus == 3)
		{
			AdManager.Instance.ShowAd();

		}

        ClickSound.Click();
        // Stops the truck, moves the object tagged Player to the start point, then reuses
        // ButtonPResume to restore the wheel, unpause and close the pause panel before saving.
        FindObjectOfType<CarScript>().StopTruck();
        GameObject.FindGameObjectWithTag("Player").transform.position = MyGameManager.myGameManager.startPoint.position;
        GameObject.FindGameObjectWithTag("Player").transform.rotation = MyGameManager.myGameManager.startPoint.rotation;
        ButtonPResume();
        MyGameManager.SaveGame();
    }

    public void ButtonMap()
    {
        ClickSound.Click();
        // Setting the parent CanvasGroup alpha to 0 hides the HUD without deactivating it;
        // ButtonMapX sets it back to 1.
        gameObject.GetComponentInParent<CanvasGroup>().alpha = 0f;
        mapCanvas.SetActive(true);
        PauseGame(true);
    }
    public void ButtonMapX()
    {
        ClickSound.Click();
        PauseGame(false);
        gameObject.GetComponentInParent<CanvasGroup>().alpha = 1;
        mapCanvas.SetActive(false);
    }

    public void ButtonMainMenu()
    {
        ClickSound.Click();
        PauseGame(false);
        MyGameManager.SaveGame();
        LevelLoader.LoadLevel("CarShopScene");
    }
    public void ButtonShop()
    {
        ClickSound.Click();
        HidePanel("GameOverPanel");
        ShowPanel("ShopPanel");
    }

    //other

    public static void PauseGame(bool a)
    {
        if (a)
        {
            // Game time slows to one thousandth rather than stopping, and audio is muted; resuming
            // unmutes before restoring the scale of 1.
            Time.timeScale = 0.001f;
            AudioScript.MuteAudio(true);
        }
        else
        {
            AudioScript.MuteAudio(false);
            Time.timeScale = 1f;
        }
    }

	public static void SetTimer(int a)
	{
		instance.missionTimer.text = a.ToString ();
    }
	public static void SetSpeed(int a)
	{
        // Displays a*1.5-1.5 truncated toward zero, e.g. 100 shows 148 and 0 shows -1.
        instance.carSpeed.text = ((int)(a * 1.5f - 1.5f)).ToString();
	}
	public static void SetMoney(int a)
	{
		instance.playerMoney.text = a.ToString ();
	}
	public static void SetMissionHealth(int a)
	{
		instance.missionHealth.text = a.ToString ();
		instance.missionHealth1.text = a.ToString ();
	}
	/// <summary>
	/// Shared with the coroutine, which reads it when it reaches its wait, right after AddMoney
	/// sets it.
	/// </summary>
	static float addMoneyT=1f;
	public static void AddMoney(int a)
	{
		// Positive amounts show as "+$t" plus the number in green for 2 seconds; others become
		// e.g. -500 → "-$t500" in red for 1 second, and 0 shows "0" in red.
		if (a > 0) 
		{
			instance.textAddMoney.text = "+$t" + a.ToString ();
			instance.textAddMoney.color = new Color32(0, 255, 23, 255);
			addMoneyT = 2f;
		}
		else
		{
			instance.textAddMoney.text = a.ToString().Replace("-","-$t");
			instance.textAddMoney.color = new Color32(255, 0, 0, 255);
			addMoneyT = 1f;
		}


		// Stopping by name before starting restarts the flash, so a new amount replaces an old one
		// and gets its full display time.
		instance.StopCoroutine ("StartAddMoney");
		instance.StartCoroutine ("StartAddMoney");
	}

    IEnumerator StartAddMoney()
    {
		instance.textAddMoney.enabled = true;
		GetComponent<AudioSource> ().PlayOneShot (addMoneySound);
		yield return new WaitForSeconds(addMoneyT);
		instance.textAddMoney.enabled = false;
    }
    public static void SetMType(int a)
    {
        // Shows the chosen HUD mission-type panel and hides the other two; values outside 1–3
        // change nothing.
        if (a==1)
        {
            ShowPanel("PanelMType1");
            HidePanel("PanelMType2");
            HidePanel("PanelMType3");
        }
        if (a==2)
        {
            ShowPanel("PanelMType2");
            HidePanel("PanelMType1");
            HidePanel("PanelMType3");
        }
        if (a==3)
        {
            ShowPanel("PanelMType3");
            HidePanel("PanelMType1");
            HidePanel("PanelMType2");
        }
    }
    public static void SetDMoney(int a)
    {
        instance.textDMoney.text = a.ToString();
    }
    public static void SetFMoney(int a)
    {
        instance.textFMoney.text = a.ToString();
    }
}
