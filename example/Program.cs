// The host's part: builds the game's three scenes in code (blank art), starts MenuScene and plays it
// from typed commands, printing what changed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.apptutti.ad;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button as the scene wires it: pressing it calls method, with arg, on target's scripts.
/// </summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// target is the object whose scripts all receive the message, since click sends it to the
    /// GameObject rather than to one script.
    /// </summary>
    public GameObject target;
    public string method;
    /// <summary>
    /// arg goes out with every press, and a method without a parameter simply gets none. click can
    /// match on it to tell apart buttons that share a method, such as the -1 and +1 settings
    /// buttons.
    /// </summary>
    public int arg;
}

public static class Program
{
    /// <summary>
    /// The first argument, or "0" when none is given, reaches SuperSDK.initType before any scene is
    /// built. Commands are read until input ends or Run returns false, and an exception from one
    /// command is printed while the loop goes on.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "0");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                    break;
            }
            catch (Exception e)
            {
                // The inner exception is preferred because scripts are reached through reflection,
                // which wraps what they throw.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// The builders must be registered before LoadLevel, which looks the scene up by name and
    /// builds it at once. The single Frame then runs the menu scripts' Start and first Update, and
    /// "show" prints the whole starting state.
    /// </summary>
    public static void Start(string adStatus)
    {
        SuperSDK.initType = adStatus;
        Engine.scenes["MenuScene"] = MenuScene;
        Engine.scenes["CarShopScene"] = CarShopScene;
        Engine.scenes["MainLevel"] = MainLevel;
        Application.LoadLevel("MenuScene");
        Engine.Frame();
        Run("show");
    }

    /// <summary>
    /// Runs one command and a frame after it, and prints what changed. False once the game quits.
    /// </summary>
    public static bool Run(string line)
    {
        // Runs of spaces are dropped, so a blank line returns true without running a frame or
        // printing anything.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return true;
        // Taken before the command acts, so the comparison at the end catches what the command
        // itself changed as well as what the frames changed.
        var before = Snapshot();
        int frames = 1;
        switch (w[0])
        {
            // Picks, in object creation order, the first active object whose Button has this
            // method and, when a third word is given, this arg. For example "click ButtonLanguage
            // 1" reaches the +1 button although the -1 one was built first. A missing word or a
            // non-number throws and is reported by Main.
            case "click":
                var b = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
                    .FirstOrDefault(x => x && x.method == w[1] && (w.Length < 3 || x.arg == int.Parse(w[2])));
                // Only buttons on active objects count, so a button under an inactive panel gives
                // the "no button" message.
                if (b)
                    b.target.SendMessage(b.method, b.arg);
                else
                    Console.WriteLine("no button for " + w[1] + " here");
                break;
            case "key":
                // KeyCode here has only Escape, so any other name throws. Keys are cleared at the
                // end of every frame, so the press is seen by the one frame this command runs.
                Engine.keys.Add(Enum.Parse<KeyCode>(w[1]));
                break;
            case "wait":
                // Seconds become frames at 60 a second, truncated: "wait 1.5" runs 90 frames and
                // "wait 0.01" runs none. The invariant culture makes the dot the decimal mark
                // whatever the machine's settings.
                frames = (int)(float.Parse(w[1], CultureInfo.InvariantCulture) * 60f);
                break;
            case "drive":
                // Moves the first active object tagged Player onto the named active object. When
                // the target has a collider, it then fires OnTriggerEnter on both sides, each
                // given the other's collider. For example "drive Depot1" puts the truck at (500,
                // 0, 900) and lets that depot's MissionScript react.
                var truck = GameObject.FindGameObjectWithTag("Player");
                var to = GameObject.Find(w[1]);
                truck.transform.position = to.transform.position;
                if (to.GetComponent<Collider>())
                {
                    truck.SendMessage("OnTriggerEnter", to.GetComponent<Collider>());
                    to.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
                }
                break;
            case "speed":
                // Sets the truck's speed directly; MyGameManager.Update shows it as a whole number
                // in the Speed label on the next frame.
                GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().speed = float.Parse(w[1], CultureInfo.InvariantCulture);
                break;
            case "hit":
                // Any second word aims at an object tagged Trailer instead of the truck. Trailer0
                // to Trailer2 are kept out of the scene as prefabs, so only a trailer placed in
                // the scene is found. The Collision names Wall as the thing hit and carries one
                // contact whose own collider is the target's.
                var hit = GameObject.FindGameObjectWithTag(w.Length > 1 ? "Trailer" : "Player");
                hit.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Wall"), contacts = new[] { new ContactPoint { thisCollider = hit.GetComponent<Collider>() } } });
                break;
            case "ad":
                // The word is stored as given; nothing here checks it.
                SuperSDK.adState = w[1];
                break;
            case "show":
                // Clearing the before state makes every entry count as changed, and with no frames
                // nothing runs unless a load is pending.
                before.Clear();
                frames = 0;
                break;
            case "quit":
                return false;
            default:
                // Returns before any frame, so an unknown word leaves the game untouched.
                Console.WriteLine("unknown command: " + w[0]);
                return true;
        }
        // Runs at least the asked frames and goes on while an asynchronous load is pending, so a
        // command whose frames start LoadLevelAsync also shows the new scene. With frames 1, a
        // load started in frame 0 keeps the loop going to frame 1, where the load happens.
        for (int i = 0; i < frames || Engine.loading; i++)
            Engine.Frame();
        var after = Snapshot();
        // New or changed entries are printed; an empty value prints the name alone.
        foreach (var p in after)
            if (!before.TryGetValue(p.Key, out var v) || v != p.Value)
                Console.WriteLine("  " + p.Key + (p.Value == "" ? "" : ": " + p.Value));
        // Entries present before but not now, such as objects deactivated or destroyed, or all of
        // the old scene after a load.
        foreach (var k in before.Keys.Except(after.Keys))
            Console.WriteLine("  gone: " + k);
        // Main stops reading once SuperSDK.exited has been set.
        return !SuperSDK.exited;
    }

    /// <summary>
    /// The scene, money, time scale and each active object with its text, bar or place.
    /// </summary>
    static Dictionary<string, string> Snapshot()
    {
        // Money is read from the save each time, so it reflects what scripts wrote there rather
        // than any label.
        var s = new Dictionary<string, string>
        {
            ["scene"] = Application.loadedLevelName,
            ["money"] = GameSaver.LoadPlayerMoney().ToString(),
            ["timeScale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture),
        };
        // Inactive objects and those left with the default name are skipped. Objects sharing a
        // name share one entry, and the last one in creation order wins.
        foreach (var g in Engine.objects.Where(g => g.activeInHierarchy && g.name != "New Game Object"))
        {
            var text = g.GetComponent<Text>();
            var slider = g.GetComponent<Slider>();
            // A Text gives its text, or an empty value while the Text is disabled. Otherwise a
            // Slider gives its value with at most two decimals (0.9 stays 0.9, 0.333 becomes
            // 0.33), and a Player-tagged object gives its position. Anything else shows by name
            // only, so its appearing and disappearing still print.
            s[g.name] = text ? (text.enabled ? text.text : "") : slider ? slider.value.ToString("0.##", CultureInfo.InvariantCulture) : g.tag == "Player" ? g.transform.position.ToString() : "";
        }
        return s;
    }

    /// <summary>
    /// Tag and parent are set before the active flag, and the object starts active by default.
    /// Builders run while the engine holds back Awake, so nothing built here wakes until the scene
    /// is finished.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The active flag applies to the new object, not to the Text, which starts enabled.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The Localization script gets the English, Russian, German and Chinese strings, with an empty
    /// Text beside it on the same object.
    /// </summary>
    static void Localized(string name, GameObject parent, string eng, string rus, string deu, string cn)
    {
        var l = Obj(name, parent).AddComponent<Localization>();
        l.gameObject.AddComponent<Text>();
        (l.eng, l.rus, l.deu, l.cn) = (eng, rus, deu, cn);
    }

    /// <summary>
    /// Unless a name is given, the object is named after the method, with a signed arg when arg is
    /// not 0: -1 gives "ButtonLanguage-1", 1 gives "ButtonLanguage+1", and 0 gives just the method.
    /// The target is the script's GameObject, and the object is returned for fields that hold the
    /// button.
    /// </summary>
    static GameObject Btn(GameObject parent, string method, MonoBehaviour target, int arg = 0, string name = null)
    {
        var b = Obj(name ?? method + (arg == 0 ? "" : arg.ToString("+0;-0")), parent).AddComponent<Button>();
        (b.target, b.method, b.arg) = (target.gameObject, method, arg);
        return b.gameObject;
    }

    /// <summary>
    /// Built and then taken out of the scene, so it never wakes; only copies made by Instantiate
    /// get Awake and so become the sound ClickSound plays.
    /// </summary>
    static GameObject ClickSoundPrefab()
    {
        var g = Obj("ClickSound");
        g.AddComponent<AudioSource>();
        g.AddComponent<ClickSound>();
        return Engine.Prefab(g);
    }

    /// <summary>
    /// The loading panel starts inactive, so its bar appears in the snapshot only while the panel
    /// is shown.
    /// </summary>
    static void Loader(GameObject canvas)
    {
        var l = Obj("LevelLoader", canvas).AddComponent<LevelLoader>();
        l.loadingPanel = Obj("LoadingPanel", canvas, false);
        l.LoadingBar = Obj("LoadingBar", l.loadingPanel).AddComponent<Slider>();
    }

    static void MenuScene()
    {
        Obj("music").AddComponent<AudioSource>();
        Obj("AdManager").AddComponent<AdManager>();
        Obj("MenuSceneAd").AddComponent<MenuSceneAd>();
        var canvas = Obj("Canvas");
        Loader(canvas);
        var m = Obj("Menu", canvas).AddComponent<MenuSceneScript>();
        m.clickSound = ClickSoundPrefab();
        m.mainPanel = Obj("MainPanel", canvas);
        // Built inactive, so its buttons cannot be clicked until the panel is activated.
        m.settingsPanel = Obj("SettingsPanel", canvas, false);
        Localized("Title", m.mainPanel, "Truck Delivery", "Доставка грузов", "Lkw-Lieferung", "卡车运输");
        // Two buttons share ButtonNewGame and differ by object name. "click ButtonNewGame" reaches
        // the first one while it is active, and the ButtonNewGameOnly one otherwise.
        m.buttonNewGame = Btn(m.mainPanel, "ButtonNewGame", m);
        m.buttonNewGameOnly = Btn(m.mainPanel, "ButtonNewGame", m, name: "ButtonNewGameOnly");
        m.buttonContinue = Btn(m.mainPanel, "ButtonContinue", m);
        m.buttonX = Btn(m.mainPanel, "ButtonX", m);
        foreach (var b in new[] { "ButtonSettings", "BtnF", "BtnT", "BtnV", "BtnMoreGames" })
            Btn(m.mainPanel, b, m);

        Localized("SettingsTitle", m.settingsPanel, "Settings", "Настройки", "Einstellungen", "设置");
        foreach (var b in new[] { "ButtonLanguage", "ButtonControls", "ButtonMusic" })
        {
            // Each setting gets a -1 and a +1 button, told apart by arg.
            Btn(m.settingsPanel, b, m, -1);
            Btn(m.settingsPanel, b, m, 1);
        }
        Btn(m.settingsPanel, "ButtonSaveSettings", m);
        Btn(m.settingsPanel, "ButtonBack", m);
        m.languageText = Label("LanguageText", m.settingsPanel);
        m.controlButtonsText = Label("ControlsButtons", m.settingsPanel, "buttons").gameObject;
        m.controlButtonsAcceleometerText = Label("ControlsAccelerometer", m.settingsPanel, "accelerometer").gameObject;
        m.controlButtonsWheelText = Label("ControlsWheel", m.settingsPanel, "wheel").gameObject;
        m.musicText = Label("MusicText", m.settingsPanel);
    }

    static void CarShopScene()
    {
        Obj("music1").AddComponent<AudioSource>();
        var canvas = Obj("Canvas");
        Loader(canvas);
        var camera = Obj("Camera");
        // Camera points p0 to p5 stand 10 apart along x, from (0, 2, -6) to (50, 2, -6).
        for (int i = 0; i < 6; i++)
            Obj("p" + i).transform.position = new Vector3(10f * i, 2f, -6f);
        for (int i = 0; i < 3; i++)
            Obj("Slider" + i, canvas).AddComponent<Slider>();

        var s = Obj("CarShop", canvas).AddComponent<CarShopSceneScript>();
        s.cameraTransform = camera.transform;
        s.cameraPos = new List<Transform>();
        s.truckDetails = new List<Slider>();
        s.clickSound = ClickSoundPrefab();
        Localized("ShopTitle", canvas, "Garage", "Гараж", "Garage", "车库");
        s.playerMoneyText = Label("MoneyText", canvas);
        s.truckNameText = Label("TruckName", canvas);
        s.truckPriceText = Label("TruckPrice", canvas);
        s.btnPlay = Btn(canvas, "ButtonPlay", s);
        s.btnBuy = Btn(canvas, "ButtonBuy", s);
        s.btnRew = Btn(canvas, "BtnRew", s);
        foreach (var b in new[] { "ButtonLeft", "ButtonRight", "ButtonB" })
            Btn(canvas, b, s);
        s.panelBuy = Obj("PanelBought", canvas, false);
        Btn(s.panelBuy, "ButtonClose", s);
        s.panelC = Obj("PanelNoMoney", canvas, false);
        Btn(s.panelC, "ButtonStore", s);
        s.onRewardSuccess = Label("RewardSuccess", canvas, "+2000", false).gameObject;
        s.onRewardFail = Label("RewardFail", canvas, "no reward", false).gameObject;

        string[] names = { "Hauler", "Ranger", "Titan", "Bison", "Atlas", "Goliath" };
        string[] namesCn = { "搬运工", "游侠", "泰坦", "野牛", "阿特拉斯", "歌利亚" };
        s.trucks = new CarShopSceneScript.MyStruct[6];
        // Truck i costs 10000 + 8000 × i, from 10000 for Hauler to 50000 for Goliath. Its three
        // detail values run 4 to 9, 3 to 8 and 9 down to 4. Index i matches Truck i in MainLevel,
        // whose engineTorque also rises with i.
        for (int i = 0; i < 6; i++)
            s.trucks[i] = new CarShopSceneScript.MyStruct { truckName = names[i], truckNameCn = namesCn[i], truckPrice = 10000 + 8000 * i, truckDetail1 = 4 + i, truckDetail2 = 3 + i, truckDetail3 = 9 - i };
    }

    static void MainLevel()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<CanvasGroup>();
        Loader(canvas);
        var hud = Obj("HUD", canvas);
        hud.AddComponent<AudioSource>();
        var g = hud.AddComponent<GameMenu>();
        g.clickSound = ClickSoundPrefab();
        g.panels = new List<GameObject>();
        // Every panel made this way is built inactive and added to the GameMenu's panel list.
        GameObject Panel(string name, GameObject parent)
        {
            var p = Obj(name, parent, false);
            g.panels.Add(p);
            return p;
        }

        g.playerMoney = Label("Money", hud);
        g.carSpeed = Label("Speed", hud);
        g.missionTimer = Label("MissionTimer", hud);
        g.missionHealth = Label("MissionHealth", hud);
        g.textAddMoney = Label("AddMoney", hud);
        // Disabled from the start, so the snapshot lists AddMoney with no value until it is
        // enabled.
        g.textAddMoney.enabled = false;
        g.onRewardSuccess = Label("RewardSuccess", hud, "+2000", false).gameObject;
        g.onRewardFail = Label("RewardFail", hud, "no reward", false).gameObject;
        Btn(hud, "ButtonPause", g);
        g.rewardButton = Btn(hud, "Reward", g);
        canvas.AddComponent<RCCMobileButtons>();

        var mission = Panel("MissionPanel", canvas);
        // One sub-panel for each missionType, 1 to 3.
        for (int i = 1; i <= 3; i++)
            Panel("PanelMType" + i, mission);
        Btn(mission, "ButtonOk", g);
        Btn(mission, "ButtonC", g);
        var pause = Panel("PausePanel", canvas);
        Panel("PanelPFree", pause);
        var pMission = Panel("PanelPMission", pause);
        for (int i = 1; i <= 3; i++)
            Panel("PanelPMType" + i, pMission);
        g.missionHealth1 = Label("MissionHealth1", pMission);
        Btn(pMission, "ButtonPCancel", g);
        foreach (var b in new[] { "ButtonPResume", "ButtonBase", "ButtonMainMenu", "ButtonMap" })
            Btn(pause, b, g);
        var done = Panel("DoneMissionPanel", canvas);
        g.textDMoney = Label("DMoney", done);
        Btn(done, "ButtonDContinue", g);
        var fail = Panel("FMissionPanel", canvas);
        g.textFMoney = Label("FMoney", fail);
        Btn(fail, "ButtonFContinue", g);
        var shop = Panel("CarShopPanel", canvas);
        Btn(shop, "ButtonCSYes", g);
        Btn(shop, "ButtonCSNo", g);
        Panel("GameOverPanel", canvas);
        Panel("ShopPanel", canvas);
        // A root object built inactive, so ButtonMapX can be clicked only once the map canvas is
        // activated.
        g.mapCanvas = Obj("MapCanvas", null, false);
        Btn(g.mapCanvas, "ButtonMapX", g);

        var camera = Obj("MainCamera");
        // 8 matches CameraManager's distance without a trailer.
        camera.AddComponent<RCCCarCamera>().distance = 8f;
        camera.AddComponent<CameraManager>();
        var mapCamera = Obj("MapCamera");
        mapCamera.AddComponent<Camera>();
        mapCamera.AddComponent<MapCameraScript>();
        Obj("mapPlayer");
        Obj("Wall");

        var manager = Obj("GameManager").AddComponent<MyGameManager>();
        manager.startPoint = Obj("StartPoint").transform;
        // A new game places the truck here, facing 90 degrees around y; a continued game uses the
        // saved place instead.
        manager.startPoint.position = new Vector3(100f, 0f, 100f);
        manager.startPoint.rotation = Quaternion.Euler(0f, 90f, 0f);
        // Tagged CarShop and given a collider by Marker, so "drive CarShopPoint" fires its
        // triggers.
        Marker(Obj("CarShopPoint", null, true, "CarShop"), new Vector3(300f, 0f, 100f), MapMarkerScript.MyEnum.CarShop);

        manager.missions = new MissionScript[3];
        for (int i = 0; i < 3; i++)
        {
            var m = manager.missions[i] = Obj("Depot" + i).AddComponent<MissionScript>();
            (m.missionType, m.missionMoney, m.missionXp, m.missionTime, m.trailer, m.dPointId) = (i + 1, 3000 + 1000 * i, 100 + 50 * i, 120 + 60 * i, i, (i + 1) % 3);
            Marker(m.gameObject, new Vector3(500f * i, 0f, 900f), MapMarkerScript.MyEnum.Mission);
        }

        var trailers = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // Each trailer is tagged Trailer and given a collider and a DamageScript. It is then
            // kept out of the scene as a prefab in one list that every truck shares.
            var t = Obj("Trailer" + i, null, true, "Trailer");
            t.AddComponent<Collider>();
            t.AddComponent<DamageScript>();
            trailers.Add(Engine.Prefab(t));
        }

        manager.trucks = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // All six trucks start inactive; MyGameManager.Start activates the one at the saved
            // index.
            var truck = manager.trucks[i] = Obj("Truck" + i, null, false, "Player");
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<Collider>();
            truck.AddComponent<RCCCarControllerV2>().engineTorque = 2000f + 400f * i;
            truck.AddComponent<DamageScript>();
            var car = truck.AddComponent<CarScript>();
            // The joint object starts inactive; CameraManager pulls the camera back only while it
            // is active.
            car.trailerJoinObject = Obj("TrailerJoint", truck, false);
            car.trailerJoinObject.AddComponent<ConfigurableJoint>();
            car.trailerJoinObject.AddComponent<MeshRenderer>();
            car.trailers = trailers;
            // One hitch offset per trailer, each 6 behind the truck.
            car.trailerPosition = trailers.Select(t => new Vector3(0f, 0f, -6f)).ToList();
            car.forceWithProcepPlus = 1500f;
        }
    }

    /// <summary>
    /// The collider lets "drive" fire the place's triggers; the marker is a child, so it is active
    /// only while the place is.
    /// </summary>
    static void Marker(GameObject place, Vector3 position, MapMarkerScript.MyEnum type)
    {
        place.transform.position = position;
        place.AddComponent<Collider>();
        Obj("Marker", place).AddComponent<MapMarkerScript>().markerType = type;
    }
}
