/*
 * Tests MainLevel as reached from the menu: truck spawning, the HUD, the mission cycle of offer,
 * delivery or failure, collision charges, the pause and map menus, ad gating and resuming a saved
 * drive. Commands such as drive, speed, hit and wait go through Program.Run, and results are read
 * from named UI objects, static flags and GameSaver. The values asserted below, such as the 2000
 * and 3500 torque and the 8 and 14 camera distances, tie mission start and end to concrete state.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static float Torque => Truck.GetComponent<RCCCarControllerV2>().engineTorque;

    [Fact]
    public void Level_starts_with_the_chosen_truck_hud_map_and_markers()
    {
        // Continue 0 with truck 3: the truck spawns at x 100 facing yaw 90.
        GameSaver.SavePlayer(16000, 0, 3);
        GameSaver.SaveContinue(0);
        Level();
        Assert.Equal("Truck3", Truck.name);
        Assert.Equal(100f, Truck.transform.position.x);
        Assert.Equal(90f, Truck.transform.eulerAngles.y);
        Assert.Equal("16000", Text("Money"));
        Run("speed 10");
        Assert.Equal("13", Text("Speed"));
        Assert.Equal(1035f, GameObject.Find("MapCamera").GetComponent<Camera>().orthographicSize);
        Assert.Equal(150f, GameObject.Find("mapPlayer").transform.localScale.x);
        Assert.Equal(50f, GameObject.Find("Marker").transform.parent.localScale.x);

        // The truck is placed at the saved x and z, and the saved y of 0 reads back as 1.
        GameSaver.SavePlayerPosition(new Vector3(5f, 0f, 7f));
        Load("MainLevel");
        Assert.Equal("(5, 1, 7)", Truck.transform.position.ToString());
    }

    [Fact]
    public void Depot_offers_its_mission_which_is_declined_or_taken()
    {
        Level();
        Run("drive Depot0");
        Assert.True(Active("MissionPanel") && Active("PanelMType1"));
        Run("click ButtonC");
        Assert.False(Active("MissionPanel") || MyGameManager.isMissionStart);

        // Accepting spawns the depot's trailer clone, raises engine torque from its base of 2000
        // to 3500 and widens the camera distance.
        Run("drive Depot0", "click ButtonOk");
        Assert.True(Active("Trailer0(Clone)") && MyGameManager.isMissionStart);
        Assert.Equal(3500f, Torque);
        Assert.Equal(14f, GameObject.Find("MainCamera").GetComponent<RCCCarCamera>().distance);
        Assert.Equal("100", Text("MissionHealth"));
        Run("wait 1");
        // The timer starts at 120, so one second leaves 119. The same limit makes wait 121 fail
        // and wait 5 leave 115 in the tests below.
        Assert.Equal("119", Text("MissionTimer"));
    }

    [Fact]
    public void Delivery_at_the_right_depot_pays_reward_and_xp()
    {
        Level();
        // Depot2 is the wrong destination, so the mission stays running. Depot1 is the destination
        // and completes it.
        Run("drive Depot0", "click ButtonOk", "drive Depot2");
        Assert.True(MyGameManager.isMissionStart);
        Run("drive Depot1");
        Assert.True(Active("DoneMissionPanel"));
        Assert.Equal("3000", Text("DMoney"));
        // Money goes from 16000 plus the 3000 reward to 19000, and the middle slot gains 100.
        Assert.Equal(new[] { 19000, 100, 0 }, GameSaver.LoadPlayer());
        Assert.False(Active("Trailer0(Clone)"));
        Assert.Equal(8f, GameObject.Find("MainCamera").GetComponent<RCCCarCamera>().distance);
        Run("click ButtonDContinue");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("+$t3000", Text("AddMoney"));
    }

    [Fact]
    public void Mission_fails_on_time_out_cargo_health_or_cancel()
    {
        Level();
        // Waiting 121 seconds runs past the 120-second timer. The fail panel shows the lost 3000
        // reward, torque drops back to 2000 and time scale becomes 0.001.
        Run("drive Depot0", "click ButtonOk", "wait 121");
        Assert.True(Active("FMissionPanel"));
        Assert.Equal("3000", Text("FMoney"));
        Assert.False(Active("Trailer0(Clone)"));
        Assert.Equal(2000f, Torque);
        Assert.Equal(0.001f, Time.timeScale);

        Run("click ButtonFContinue", "drive Depot1", "click ButtonOk");
        // 150 damage against health 100 fails the mission, and the health text shows 0, not -50.
        MissionScript.currentMission.AddDamage(150);
        Assert.True(Active("FMissionPanel"));
        Assert.Equal("0", Text("MissionHealth"));

        // Cancelling from the pause menu fails the mission too: it closes the pause panel, removes
        // the trailer and clears isMissionStart.
        Run("click ButtonFContinue", "drive Depot2", "click ButtonOk", "key Escape", "click ButtonPCancel");
        Assert.True(Active("FMissionPanel"));
        Assert.False(Active("PausePanel") || Active("Trailer2(Clone)") || MyGameManager.isMissionStart);
    }

    [Fact]
    public void Collisions_cost_money_above_speed_3_except_no_damage_and_wheels()
    {
        Level();
        // At speed 3 a hit costs nothing, so only speeds above 3 are charged.
        Run("speed 3", "hit");
        Assert.Equal(16000, GameSaver.LoadPlayerMoney());
        Run("speed 10", "hit", "hit");
        // Two back-to-back hits at speed 10 cost 50 once, not 100.
        Assert.Equal(15950, GameSaver.LoadPlayerMoney());
        Assert.Equal("-$t50", Text("AddMoney"));

        // Half a second passes before the next two collisions, so the unchanged money is down to
        // the wheel collider and the NoDamage tag rather than to repeated hits.
        Run("wait 0.5");
        var wall = GameObject.Find("Wall");
        var wheel = new GameObject("Wheel") { tag = "Wheel" }.AddComponent<Collider>();
        Truck.SendMessage("OnCollisionEnter", new Collision { gameObject = wall, contacts = new[] { new ContactPoint { thisCollider = wheel } } });
        wall.tag = "NoDamage";
        Run("hit");
        Assert.Equal(15950, GameSaver.LoadPlayerMoney());

        wall.tag = "Untagged";
        Run("drive Depot0", "click ButtonOk", "hit trailer");
        // A trailer hit during a mission costs 50 more (15950 to 15900) and takes 10 from the
        // cargo health of 100.
        Assert.Equal(15900, GameSaver.LoadPlayerMoney());
        Assert.Equal("90", Text("MissionHealth"));
    }

    [Fact]
    public void Pause_menu_resumes_goes_to_base_or_shop_opens_the_map_and_shows_the_mission()
    {
        Level();
        Run("drive Depot2", "key Escape");
        Assert.True(Active("PausePanel") && Active("PanelPFree") && AudioListener.pause);
        // Depot2's offer alone shows no ad under status 0 (see Panels_show_ads_by_status), so the
        // one interstitial comes from opening the pause menu.
        Assert.Equal(1, Ads("AdManager"));
        Run("click ButtonPResume");
        Assert.False(Active("PausePanel") || AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);

        Run("click ButtonPause", "click ButtonMap");
        Assert.True(Active("MapCanvas"));
        Assert.Equal(0f, GameObject.Find("Canvas").GetComponent<CanvasGroup>().alpha);
        // Closing the map restores the main canvas alpha. Base returns the truck to x 100 and
        // closes the pause panel.
        Run("click ButtonMapX", "click ButtonBase");
        Assert.Equal(1f, GameObject.Find("Canvas").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(100f, Truck.transform.position.x);
        Assert.False(Active("PausePanel"));

        Run("drive Depot1", "click ButtonOk", "key Escape");
        // Depot1 offers mission type 2, so the pause menu swaps its free-drive panel for the
        // mission panel of that type.
        Assert.True(Active("PanelPMission") && Active("PanelPMType2"));
        Assert.False(Active("PanelPFree") || Active("PanelPMType1"));
        Run("click ButtonMainMenu");
        // Main menu from the level opens the car shop, not MenuScene.
        Assert.Equal("CarShopScene", Application.loadedLevelName);
    }

    [Fact]
    public void Panels_show_ads_by_status()
    {
        Level();
        Run("drive Depot0");
        Assert.Equal(0, Ads("AdManager"));
        // Restart keeps the save, so only display status 2 differs between the two runs.
        Restart();
        Level("2");
        Run("drive Depot0");
        Assert.Equal(1, Ads("AdManager"));
    }

    [Fact]
    public void Car_shop_point_asks_and_yes_saves_and_opens_the_shop()
    {
        Level();
        Run("drive CarShopPoint");
        Assert.True(Active("CarShopPanel"));
        Assert.Equal(0.001f, Time.timeScale);
        Run("click ButtonCSNo");
        Assert.False(Active("CarShopPanel"));
        Assert.Equal(1f, Time.timeScale);

        Run("drive CarShopPoint", "click ButtonCSYes");
        Assert.Equal("CarShopScene", Application.loadedLevelName);
        // Yes saves the truck's position, whose x is 300 at the shop point, before loading the
        // shop.
        Assert.Equal(300f, GameSaver.LoadPlayerPosition().x);
    }

    [Fact]
    public void A_saved_drive_and_its_running_mission_continue()
    {
        PlayerPrefs.SetInt("isBegin", 1);
        Level();
        // isBegin 1 makes Continue resume the level. The drive leaves 115 seconds on the timer,
        // 15950 money and health 90, and the rotation and Escape come before the restart.
        Run("drive Depot0", "click ButtonOk", "wait 5", "speed 10", "hit trailer");
        Truck.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        Run("key Escape");

        Restart();
        Start();
        Run("click ButtonContinue");
        Assert.Equal("MainLevel", Application.loadedLevelName);
        // The truck comes back at (0, 1, 900) with yaw 45, and the running mission, timer and
        // health come back with it.
        Assert.Equal("(0, 1, 900)", Truck.transform.position.ToString());
        Assert.Equal(45f, Truck.transform.eulerAngles.y);
        Assert.Equal("15950", Text("Money"));
        Assert.True(Active("Trailer0(Clone)") && MyGameManager.isMissionStart);
        Assert.Equal("115", Text("MissionTimer"));
        Assert.Equal("90", Text("MissionHealth"));
    }
}
