/*
 * Tests the car shop scene through the GameTest harness, starting each time from an empty save.
 * Each test loads CarShopScene, sends clicks, waits and ad answers through Program.Run, and then
 * checks named UI objects and what GameSaver reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarShopTests : GameTest
{
    static float Slider(int i) => GameObject.Find("Slider" + i).GetComponent<Slider>().value;

    [Fact]
    public void Browsing_wraps_and_shows_each_truck_in_the_saved_language()
    {
        Start();
        Load("CarShopScene");
        // Clicking left from the saved truck 0 wraps round to the last truck. Its name is shown in
        // language 3, which is both the value Restart sets and the default saved language.
        Run("click ButtonLeft");
        Assert.Equal("歌利亚", Text("TruckName"));
        Assert.Equal("t$ 50000", Text("TruckPrice"));
        Assert.Equal(9f, Slider(0));
        Assert.True(Active("ButtonBuy"));
        Assert.False(Active("ButtonPlay"));
        Run("wait 1");
        Assert.True(GameObject.Find("Camera").transform.position.x > 45f);

        // Only the saved settings change here. The next click right wraps back to truck 0, whose
        // name now shows in language 0.
        GameSaver.SaveSettings(0, 0, 10);
        Run("click ButtonRight");
        Assert.Equal("Hauler", Text("TruckName"));
    }

    [Fact]
    public void Buying_takes_the_price_or_shows_the_no_money_panel()
    {
        Start();
        Load("CarShopScene");
        Run("click ButtonBuy");
        // The default 16000 minus the 6000 left means the first truck costs 10000. Slot 0 of the
        // owned list becomes 1 and Play appears.
        Assert.Equal(6000, GameSaver.LoadPlayerMoney());
        Assert.Equal(1, GameSaver.LoadPTrucks()[0]);
        Assert.True(Active("PanelBought") && Active("ButtonPlay"));
        Run("click ButtonClose", "click ButtonRight", "click ButtonBuy");
        Assert.False(Active("PanelBought"));
        Assert.True(Active("PanelNoMoney"));
        Assert.Equal(0, GameSaver.LoadPTrucks()[1]);
        Run("click ButtonStore");
        Assert.False(Active("PanelNoMoney"));
    }

    [Fact]
    public void Reward_ad_gives_2000_that_stay_through_play()
    {
        Start("2");
        Load("CarShopScene");
        Run("ad click", "click BtnRew");
        // 16000 plus the 2000 reward gives 18000. With the answer state set back to show, the same
        // button gives the fail message instead.
        Assert.Equal("18000", Text("MoneyText"));
        Assert.True(Active("RewardSuccess"));
        Run("wait 1");
        Assert.False(Active("RewardSuccess"));
        Run("ad show", "click BtnRew");
        Assert.True(Active("RewardFail"));

        // 18000 minus the 10000 truck leaves 8000, and a second reward brings it to 10000, which
        // the level then reads from the save.
        Run("click ButtonBuy", "click ButtonClose", "ad click", "click BtnRew", "click ButtonPlay");
        Assert.Equal("MainLevel", Application.loadedLevelName);
        Assert.Equal("10000", Text("Money"));
    }

    [Fact]
    public void Reward_buttons_are_hidden_for_status_0_and_1()
    {
        Start("1");
        Load("CarShopScene");
        Assert.False(Active("BtnRew"));
        Load("MainLevel");
        Assert.False(Active("Reward"));
    }

    [Fact]
    public void Play_saves_truck_and_money_and_back_returns_to_the_menu()
    {
        GameSaver.SavePlayerMoney(30000);
        Start();
        Load("CarShopScene");
        Run("click ButtonRight", "click ButtonBuy", "click ButtonClose", "click ButtonPlay");
        Assert.Equal("MainLevel", Application.loadedLevelName);
        // 30000 minus the 12000 left means truck 1 costs 18000. Play saves the money, 0 in the
        // middle slot and truck index 1.
        Assert.Equal(new[] { 12000, 0, 1 }, GameSaver.LoadPlayer());
        Assert.True(Active("Truck1"));

        Load("CarShopScene");
        Run("click ButtonB");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Load("CarShopScene");
        Run("key Escape");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }
}
