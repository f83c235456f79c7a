/*
 * Walks the gun shop from the level choice: what a locked rifle offers, buying and equipping, the
 * ways out of the shop, and the loading screen that leads into the mission. Money and owned rifles
 * are checked both on screen and in `PlayerPrefs`. Loading steps advance only through animation
 * events sent by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    [Fact]
    public void a_locked_rifle_shows_buy_and_price_but_no_equip()
    {
        launch();
        run("send fade end_fade", "tap play", "tap level_1");
        Assert.True(shown("buy_1") && shown("price_1"));
        Assert.False(shown("equip_1"));
        // The equip tap on a rifle not yet bought must leave rifle 0 selected.
        run("tap equip_1");
        Assert.Equal(0, Save_Data.Instance.selected_weapon);
    }

    [Fact]
    public void buying_needs_the_money_and_a_confirm_then_equips()
    {
        // With 150 to spend, rifle 2 costs more and opens the no-money window. Rifle 1 costs 100,
        // which leaves 50.
        PlayerPrefs.SetInt("money", 150);
        launch();
        run("send fade end_fade", "tap play", "tap level_1", "tap buy_2");
        Assert.Equal("Money : 150", text("money_txt"));
        Assert.True(shown("no_money_window"));
        run("tap close", "tap buy_1");
        Assert.False(shown("no_money_window"));
        Assert.True(shown("confirm_window"));
        run("tap confirm");
        Assert.False(shown("confirm_window"));
        Assert.Equal("Money : 50", text("money_txt"));
        Assert.Equal(new[] { 50, 1, 1 }, new[] { PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("W1"), Save_Data.Instance.selected_weapon });
        // An owned rifle is green while it is selected and turns yellow when another rifle is
        // equipped.
        Assert.Equal(Color.green, find<Image>("rifle_1").color);
        Assert.True(shown("selected_1") && shown("equip_0"));
        run("tap equip_0");
        Assert.Equal(0, Save_Data.Instance.selected_weapon);
        Assert.Equal(Color.yellow, find<Image>("rifle_1").color);
    }

    [Fact]
    public void the_shop_leaves_for_the_menu_or_the_mission_with_one_ad_a_launch()
    {
        launch();
        run("send fade end_fade", "tap play", "tap level_1", "tap more_games", "tap back");
        Assert.Equal("menu", Application.loadedLevelName);
        run("tap play", "tap level_1", "tap play");
        Assert.Equal("Load_gameplay", Application.loadedLevelName);
        // Reaching the mission twice, once from the menu and once from the pause panel's shop,
        // still shows the interstitial only once.
        run("send rifle fire_gun", "send loading_panel end_fade", "tap pause", "tap shop", "tap play");
        Assert.Equal("Load_gameplay", Application.loadedLevelName);
        Assert.Equal(1, count("[ads] interstitial shown"));
        Assert.Equal(1, count("[ads] more games"));
    }

    [Fact]
    public void the_loading_screen_follows_its_animation_events_into_the_mission()
    {
        launch();
        run("send fade end_fade", "tap play", "tap level_1", "tap play");
        Assert.Equal("loading gun...", text("loading_txt"));
        Animator rifle = find<Animator>("rifle");
        run("send rifle change_txt1");
        Assert.Equal("searching for target...", text("loading_txt"));
        run("send rifle change_txt2", "send rifle stop_ani");
        Assert.Equal("target found...", text("loading_txt"));
        // `stop_ani` freezes the rifle animator with a speed of 0 until `fire_gun` switches to the
        // explosion and the loading panel.
        Assert.Equal(0, rifle.speed);
        run("send rifle fire_gun");
        Assert.True(shown("explosion") && shown("loading_panel"));
        Assert.False(shown("rifle"));
        run("send loading_panel end_fade");
        // Build index 4 is the scene that the mission runs in.
        Assert.Equal(4, Application.loadedLevel);
    }
}
