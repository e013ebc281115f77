/*
 * Runs the truck shop scene, where the player browses six trucks, buys them with saved money and
 * starts the level with the chosen one. The index c picks the truck shown: the camera eases toward
 * that truck's point, and the name, price and three stat sliders are filled from trucks[c]. Saved
 * data comes through GameSaver: player[0] is money, player[2] the selected truck and player[1] is
 * passed back unchanged, while pTrucks holds 1 for each owned truck. OnEnable has to fill
 * cameraPos and truckDetails before Start and Update index them. An interstitial ad result with
 * state "click" grants 2000 coins, and the success and failure banners hide themselves after about
 * a second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using com.apptutti.ad;

public class CarShopSceneScript : MonoBehaviour
{
    public Transform cameraTransform;
    [HideInInspector] public List<Transform> cameraPos;

    public GameObject btnPlay;
    public GameObject btnBuy;
    public GameObject btnRew;

    public Text playerMoneyText;
    public Text truckNameText;
    public Text truckPriceText;

    public GameObject panelBuy;
    public GameObject panelC;
    public GameObject clickSound;

    [HideInInspector] public int[] player;
    [HideInInspector] public int[] pTrucks;
    [HideInInspector] public List<Slider> truckDetails;

    int playerMoney = 1000;
    /// <summary>
    /// Index of the truck shown, 0 to 5, wrapping at both ends.
    /// </summary>
    int c; 
    /// <summary>
    /// Loaded in Awake and saved back unchanged in ButtonPlay.
    /// </summary>
    int pContinue;

    [System.Serializable]
    public struct MyStruct
    {
        public string truckName;
        public string truckNameCn;
        public int truckPrice;
        [Range(0f, 10f)]
        public float truckDetail1;
        [Range(0f, 10f)]
        public float truckDetail2;
        [Range(0f, 10f)]
        public float truckDetail3;
    }

    public MyStruct[] trucks;

    public void Awake()
    {
        pContinue = GameSaver.LoadContinue();
        // new game
        if (GameSaver.LoadAllTrucks() == 1)
            GameSaver.SavePTrucks(1, 1, 1, 1, 1, 1);

        // Only displayStatus values other than 0 and 1 keep the reward button visible.
        if (AdManager.displayStatus == 0 || AdManager.displayStatus == 1)
        {
            btnRew.SetActive(false);
        }



    }

    public void OnEnable()
    {
        Instantiate(clickSound);

        if (!GameObject.Find("music"))
        {
            // Setting [2] is scaled by 0.1, so a setting of 7 gives a volume of 0.7.
            GameObject.Find("music1").GetComponent<AudioSource>().volume = 0.1f * GameSaver.LoadSettings()[2];
            GameObject.Find("music1").GetComponent<AudioSource>().Play();
        }

        // The lists are appended to without clearing, so enabling the object again adds entries
        // after the first ones; only indexes 0 to 5 and 0 to 2 are ever read.
        for (int i = 0; i < 6; i++)
        {
            // The scene must contain objects named p0 to p5; if one is missing, Find returns null
            // and reading .transform throws.
            cameraPos.Add(GameObject.Find("p" + i).transform);
        }

        for (int i = 0; i < 3; i++)
        {
            truckDetails.Add(GameObject.Find("Slider" + i).GetComponent<Slider>());
        }

    }

    void Start()
    {
        player = GameSaver.LoadPlayer();
        // Opens on the truck that was last selected.
        c = player[2];
        SetTruckDetails(c);
        playerMoney = player[0];
        pTrucks = GameSaver.LoadPTrucks();

        playerMoneyText.text = GameSaver.LoadPlayer()[0].ToString();
        CheckCar();

        isLoading = false;
    }

    public void PlayerMoneyFix()
    {
        // Runs Awake and Start again to reload the saved data and refresh the money text and the
        // buttons.
        Awake();
        Start();
    }

    bool isLoading;
    public GameObject onRewardFail;
    public GameObject onRewardSuccess;
    private float timerSuccess = 0;
    private float timerFail = 0;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isLoading)
            ButtonB();

        // Each frame the camera covers a fraction deltaTime*5 of the remaining distance, about 8%
        // per frame at 60 fps.
        cameraTransform.position = Vector3.Slerp(cameraTransform.position, cameraPos[c].position, Time.deltaTime * 5f);

        if (onRewardSuccess.activeInHierarchy)
        {
            // The timer only counts while the banner is visible and resets once it hides.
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

    public void ButtonRight()
    {
        ClickSound.Click();

        // Wraps from 5 back to 0.
        if (c < 5)
            c++;
        else
            c = 0;

        SetTruckDetails(c);

        CheckCar();
    }

    public void ButtonLeft()
    {
        ClickSound.Click();

        // Wraps from 0 round to 5.
        if (c > 0)
            c--;
        else
            c = 5;

        SetTruckDetails(c);

        CheckCar();
    }

    public void BtnRew()
    {
        SuperSDK.getInstance().instl(this.transform.name);
    }

    private void FzInertADResult(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        bool result = (bool)jsonData["result"];
        string state = (string)jsonData["state"];
        Debug.Log(state);

        // Coins are granted only when result is true and state is "click"; any other state shows
        // the failure banner.
        if (result && state == "click")
        {
            Debug.Log("reward complete!");
            // The other banner is hidden and its timer reset, so only one banner shows at a time.
            onRewardFail.SetActive(false);
            timerFail = 0;
            onRewardSuccess.SetActive(true);
            // Money is read fresh from the save rather than from playerMoney.
            int coins = GameSaver.LoadPlayerMoney();
            coins += 2000;
            GameSaver.SavePlayerMoney(coins);
            playerMoneyText.text = coins.ToString();
        }
        else
        {
            Debug.Log("show inert fail");
            onRewardSuccess.SetActive(false);
            timerSuccess = 0;
            onRewardFail.SetActive(true);
        }

    }

    public void ButtonBuy()
    {
        player = GameSaver.LoadPlayer();
        playerMoney = player[0];

        ClickSound.Click();

        // With 1500 money and a price of 1000, the player keeps 500, and the truck is marked owned
        // and becomes the selected one.
        if (playerMoney >= trucks[c].truckPrice)
        {
            playerMoney -= trucks[c].truckPrice;
            pTrucks[c] = 1;

            GameSaver.SavePlayer(playerMoney, player[1], c);
            GameSaver.SavePTrucks(pTrucks[0], pTrucks[1], pTrucks[2], pTrucks[3], pTrucks[4], pTrucks[5]);
            // Start reloads from the save, refreshing the money text and the Play and Buy buttons.
            Start();
            panelBuy.SetActive(true);
        }
        else
            panelC.SetActive(true);
    }

    public void ButtonPlay()
    {
        ClickSound.Click();

        playerMoney = GameSaver.LoadPlayerMoney();
        // Saves the shown truck as the selected one; Play is only visible for owned trucks.
        GameSaver.SavePlayer(playerMoney, player[1], c);
        GameSaver.SaveContinue(pContinue);

        // The menu music is destroyed after a 0.75 second delay.
        if (GameObject.Find("music"))
            Destroy(GameObject.Find("music"), 0.75f);

        // Stops Escape from starting a second scene load.
        isLoading = true;

        PlayerPrefs.SetInt("isBegin", 1);

        LevelLoader.LoadLevel("MainLevel");
    }

    public void ButtonStore()
    {
        ClickSound.Click();
        panelBuy.SetActive(false);
        panelC.SetActive(false);
    }

    public void ButtonClose()
    {
        ClickSound.Click();
        panelBuy.SetActive(false);
        panelC.SetActive(false);
    }

    public void ButtonB()
    {
        ClickSound.Click();

        LevelLoader.LoadLevel("MenuScene");
    }

    public void CheckCar()
    {
        // A value of 1 means owned, which shows Play; anything else shows Buy.
        if (pTrucks[c] == 1)
        {
            btnPlay.SetActive(true);
            btnBuy.SetActive(false);
        }
        else
        {
            btnPlay.SetActive(false);
            btnBuy.SetActive(true);
        }
    }

    public void SetTruckDetails(int i)
    {
        // A language setting of 3 selects the truckNameCn field.
        if (GameSaver.LoadSettings()[0] == 3)
            truckNameText.text = trucks[i].truckNameCn;
        else
            truckNameText.text = trucks[i].truckName;

        truckPriceText.text = "t$ " + trucks[i].truckPrice;

        truckDetails[0].value = trucks[i].truckDetail1;
        truckDetails[1].value = trucks[i].truckDetail2;
        truckDetails[2].value = trucks[i].truckDetail3;
    }
}
