/*
 * Keeps one ad object alive across scenes, starts the ad SDK once, and handles the JSON results it
 * is given. FzInitResult stores the init "type" as a number in the static displayStatus, which
 * other scripts read to decide which ad buttons to show. ShowAd asks for an interstitial ad. The
 * other Fz handlers parse "result" and "state" fields and only log them.
 */
using UnityEngine;
using LitJson;
using com.apptutti.ad;

public class AdManager : MonoBehaviour {

    public static AdManager Instance { get; private set; }

    /// <summary>
    /// Stays 0 until a successful init result carries a numeric type; the car shop hides its reward
    /// button while it is 0 or 1.
    /// </summary>
    public static int displayStatus = 0;
    /// <summary>
    /// Guards Start so initAd runs at most once for this instance.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Survives scene loads. Instance keeps the first AdManager; a later copy, from the menu loaded
    /// again, destroys itself.
    /// </summary>
    private void Awake() {
        if (Instance != null) {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        Instance = this;
    }
    private void Start() {
        if (!isInit) {
            SuperSDK.getInstance().initAd(name);
            isInit = true;
        }
    }

    private void FzInitResult(string json) {
        JsonData jsonData = JsonMapper.ToObject(json);

        // "result" is cast to a string here, while the ad result handlers below cast it to a bool.
        string result = (string)jsonData["result"];
        if (!result.Equals("success")) {
            Debug.Log("init fail");
            return;
        }

        string type = (string)jsonData["type"];
        // TryParse writes 0 into displayStatus when the text is not a number: "2" gives 2, "abc"
        // resets it to 0.
        if (int.TryParse(type, out displayStatus)) {
            Debug.Log("displayStatus = " + displayStatus);
        }
    }
    public void ShowAd() {
        // Passes this object's name, just as initAd does in Start.
        SuperSDK.getInstance().instl(this.transform.name);
    }

    public void ShowBanner()
    {

    }
    public void HideBanner()
    {

    }


    private void FzInertADResult(string json) {
        JsonData jsonData = JsonMapper.ToObject(json);

        bool result = (bool)jsonData["result"];
        if (!result) {
            Debug.Log("show inert fail");
            return;
        }

        string state = (string)jsonData["state"];
        Debug.Log("show inert :" + state);
    }
    private void FzVideoADResult(string json) {
        JsonData jsonData = JsonMapper.ToObject(json);

        bool result = (bool)jsonData["result"];
        if (!result) {
            Debug.Log("show video fail");
            return;
        }

        string state = (string)jsonData["state"];
        Debug.Log("show video :" + state);
    }
    private void FzBannerADResult(string json) {
        JsonData jsonData = JsonMapper.ToObject(json);

        bool result = (bool)jsonData["result"];
        if (!result) {
            Debug.Log("show banner fail");
            return;
        }

        string state = (string)jsonData["state"];
        Debug.Log("show banner :" + state);
    }
}
