using System;
using System.IO;
using System.Linq;
using com.apptutti.ad;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as a new player would: an empty save, the game's statics as at launch,
/// and what the example prints kept in output.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "truck-game-test-prefs.txt");
        File.Delete(prefs);
        PlayerPrefs.path = prefs;
        Restart();
        Console.SetOut(output);
    }

    /// <summary>
    /// Ends the running game, keeping the save.
    /// </summary>
    protected static void Restart()
    {
        foreach (var g in Engine.objects.ToList())
            UnityEngine.Object.Destroy(g);
        typeof(AdManager).GetProperty("Instance").SetValue(null, null);
        AdManager.displayStatus = 0;
        MenuSceneAd.isShow = false;
        Localization.cLanguage = 3;
        Time.timeScale = 1f;
        AudioListener.pause = false;
        SuperSDK.adState = "show";
        SuperSDK.exited = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    protected static void Start(string adStatus = "0") => Program.Start(adStatus);

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands)
            Program.Run(c);
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>
    /// MainLevel with the saved truck, reached from the menu as the game does.
    /// </summary>
    protected static void Level(string adStatus = "0")
    {
        Start(adStatus);
        Load("MainLevel");
    }

    protected static bool Active(string name) => GameObject.Find(name);
    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static GameObject Truck => GameObject.FindGameObjectWithTag("Player");
    protected string Output => output.ToString();
    protected int Ads(string who) => Output.Split('\n').Count(l => l.Trim() == "ad: interstitial for " + who);

    public void Dispose() => Console.SetOut(console);
}
