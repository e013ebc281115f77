/*
 * Tests the menu scene and the save layer under it: which buttons show, where New Game and
 * Continue lead, settings handling, localisation, link and exit commands, the start-up display
 * status, menu ads and the loader's one-frame delay. The last test reads GameSaver's defaults
 * directly and checks what SaveNewGame resets and what it keeps.
 */
using com.apptutti.ad;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Menu_offers_continue_only_with_a_save_and_exit_only_on_android()
    {
        Start();
        Assert.True(Active("ButtonNewGameOnly"));
        // With an empty save only the single New Game button shows, and the exit button is missing
        // off Android.
        Assert.False(Active("ButtonNewGame") || Active("ButtonContinue") || Active("ButtonX"));

        GameSaver.SaveContinue(1);
        Application.platform = RuntimePlatform.Android;
        Load("MenuScene");
        Assert.True(Active("ButtonNewGame") && Active("ButtonContinue") && Active("ButtonX"));
        Assert.False(Active("ButtonNewGameOnly"));
    }

    [Fact]
    public void New_game_clears_the_save_and_continue_goes_where_the_drive_stands()
    {
        GameSaver.SavePlayer(500, 7, 2);
        Start();
        // A saved player alone is not enough to continue the drive: without isBegin, Continue
        // opens the car shop.
        Run("click ButtonContinue");
        Assert.Equal("CarShopScene", Application.loadedLevelName);

        PlayerPrefs.SetInt("isBegin", 1);
        Load("MenuScene");
        Run("click ButtonContinue");
        Assert.Equal("MainLevel", Application.loadedLevelName);
        Assert.True(Active("Truck2"));

        Load("MenuScene");
        Run("click ButtonNewGame");
        Assert.Equal("CarShopScene", Application.loadedLevelName);
        // New Game resets the player to 16000, 0, truck 0 and clears isBegin.
        Assert.Equal(new[] { 16000, 0, 0 }, GameSaver.LoadPlayer());
        Assert.Equal(0, PlayerPrefs.GetInt("isBegin"));
    }

    [Fact]
    public void Settings_wrap_clamp_save_in_their_language_or_are_dropped()
    {
        Start();
        // Language 3 plus 1 wraps to 0, shown as english. Music 10 plus 1 stays at 10. Controls 0
        // minus 1 switches the control scheme to the wheel.
        Run("click ButtonSettings", "click ButtonLanguage 1", "click ButtonControls -1", "click ButtonMusic 1");
        Assert.Equal("english", Text("LanguageText"));
        Assert.True(Active("ControlsWheel"));
        Assert.Equal("10", Text("MusicText"));

        Run("click ButtonBack", "click ButtonSettings");
        // Back without saving drops the changes, so language 3 and the buttons scheme return.
        Assert.Equal("中文", Text("LanguageText"));
        Assert.True(Active("ControlsButtons"));

        Run("click ButtonLanguage -1", "click ButtonMusic -1", "click ButtonSaveSettings");
        // Language 3 minus 1 gives 2 and music 10 minus 1 gives 9. The saved music value of 9 sets
        // the volume to 0.9, and the title switches to language 2 at once.
        Assert.Equal(new[] { 2, 0, 9 }, GameSaver.LoadSettings());
        Assert.Equal("Lkw-Lieferung", Text("Title"));
        Assert.Equal(0.9f, GameObject.Find("music").GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void Localised_texts_follow_the_saved_language()
    {
        GameSaver.SaveSettings(1, 0, 10);
        Start();
        // The menu, the settings title and the car shop all read the saved language 1.
        Assert.Equal("Доставка грузов", Text("Title"));
        Run("click ButtonSettings");
        Assert.Equal("Настройки", Text("SettingsTitle"));
        Load("CarShopScene");
        Assert.Equal("Гараж", Text("ShopTitle"));
    }

    [Fact]
    public void Links_open_their_addresses_and_exit_quits_through_the_sdk()
    {
        Start();
        // Each link command prints an open line with the platform's address, and Escape on the
        // menu quits through the ad SDK's exit.
        Run("click BtnF", "click BtnMoreGames");
        Assert.Contains("open http://m.facebook.com/sharer.php?u=", Output);
        Assert.Contains("open https://itunes.apple.com/", Output);
        Run("key Escape");
        Assert.True(SuperSDK.exited);

        SuperSDK.exited = false;
        Application.platform = RuntimePlatform.Android;
        Load("MenuScene");
        // On Android the store link changes, and the exit button also quits through the SDK.
        Run("click BtnMoreGames", "click ButtonX");
        Assert.Contains("open https://play.google.com/", Output);
        Assert.True(SuperSDK.exited);
    }

    [Fact]
    public void Start_up_sets_the_display_status_and_menu_ads_alternate_or_repeat()
    {
        Start("2");
        Assert.Equal(2, AdManager.displayStatus);
        Load("MenuScene");
        Load("MenuScene");
        // Under status 2, the menu visit made by Start and the two reloads show one interstitial
        // in all.
        Assert.Equal(1, Ads("MenuSceneAd"));

        Restart();
        Start("3");
        Load("MenuScene");
        Load("MenuScene");
        Assert.Equal(3, AdManager.displayStatus);
        // Under status 3 the same three loads show three interstitials, with the status unchanged.
        Assert.Equal(3, Ads("MenuSceneAd"));
    }

    [Fact]
    public void Start_up_answers_that_fail_or_do_not_parse_are_read_as_the_code_says()
    {
        Start("2");
        var ads = GameObject.Find("AdManager");
        // A result other than success leaves the display status at 2.
        ads.SendMessage("FzInitResult", "{\"result\":\"fail\",\"type\":\"3\"}");
        Assert.Equal(2, AdManager.displayStatus);
        // A success answer whose type does not parse as a number sets the status to 0.
        ads.SendMessage("FzInitResult", "{\"result\":\"success\",\"type\":\"x\"}");
        Assert.Equal(0, AdManager.displayStatus);
    }

    [Fact]
    public void Level_loader_shows_its_bar_then_the_scene_follows_a_frame_later()
    {
        Start();
        // Calling the button handler directly shows the loading panel with its bar at 1, while the
        // scene stays the same.
        GameObject.Find("Menu").GetComponent<MenuSceneScript>().ButtonNewGame();
        Assert.True(Active("LoadingPanel"));
        Assert.Equal(1f, GameObject.Find("LoadingBar").GetComponent<Slider>().value, 3);
        Assert.Equal("MenuScene", Application.loadedLevelName);
        // The scene changes only on the next engine frame.
        Engine.Frame();
        Assert.Equal("CarShopScene", Application.loadedLevelName);
    }

    [Fact]
    public void Save_defaults_and_new_game_keeps_settings_and_position()
    {
        Assert.Equal(new[] { 16000, 0, 0 }, GameSaver.LoadPlayer());
        Assert.Equal(new[] { 3, 0, 10 }, GameSaver.LoadSettings());
        Assert.Equal(-1, GameSaver.LoadCMissionId());
        // Slot 6 of the saved mission defaults to -1, like the current mission id.
        Assert.Equal(-1, GameSaver.LoadMission()[6]);
        Assert.Equal(1f, GameSaver.LoadPlayerPosition().y);

        GameSaver.SavePlayer(10, 20, 3);
        GameSaver.SavePTrucks(1, 1, 0, 0, 0, 1);
        GameSaver.SaveCMissionId(2);
        GameSaver.SaveSettings(0, 1, 4);
        GameSaver.SavePlayerPosition(new Vector3(5f, 6f, 7f));
        // SaveNewGame resets the player, the owned trucks (all six to 0), the mission id and
        // continue.
        GameSaver.SaveNewGame();
        Assert.Equal(new[] { 16000, 0, 0 }, GameSaver.LoadPlayer());
        Assert.Equal(new int[6], GameSaver.LoadPTrucks());
        Assert.Equal(-1, GameSaver.LoadCMissionId());
        Assert.Equal(0, GameSaver.LoadContinue());
        // Settings {0, 1, 4} and position x 5 survive SaveNewGame unchanged.
        Assert.Equal(new[] { 0, 1, 4 }, GameSaver.LoadSettings());
        Assert.Equal(5f, GameSaver.LoadPlayerPosition().x);
    }
}
