/*
 * Covers the start scene and the menu: resetting prefs on launch, the fade into the menu, the
 * level selection, the leave dialog driven by back keys, focus and pause, banner resets, and saved
 * progress read back on the next launch. Prefs are set before `launch()` to stand in for an
 * earlier run. `Engine.reset(keep_prefs: true)` then imitates closing and reopening the app.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void launch_resets_the_prefs_loads_the_save_and_fades_to_the_menu()
    {
        PlayerPrefs.SetInt("gameplay", 1);
        PlayerPrefs.SetInt("start_ad", 1);
        PlayerPrefs.SetInt("restarts", 2);
        launch();
        Assert.Equal(0, PlayerPrefs.GetInt("gameplay") + PlayerPrefs.GetInt("start_ad") + PlayerPrefs.GetInt("restarts"));
        Assert.False(shown("pre_screen"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // A fresh save starts with level 1 reached and rifle 0 owned.
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("W0") });
        Animator fade = find<Animator>("fade");

        run("send fade end_fade");
        // `end_fade` stops the fade animator and moves on to the menu.
        Assert.Equal(0, fade.speed);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.True(shown("pre_close") && shown("Save_Data") && shown("play"));
    }

    [Fact]
    public void the_menu_shows_one_window_at_a_time()
    {
        launch();
        run("send fade end_fade", "tap more_games");
        Assert.Equal("[ads] more games", last);
        Assert.True(shown("menu_window"));
        Assert.False(shown("selection_window"));
        // Only one of the menu window and the selection window is shown at a time. After switching
        // to the shop, neither is shown.
        run("tap play");
        Assert.False(shown("menu_window"));
        Assert.True(shown("selection_window"));
        run("tap back");
        Assert.True(shown("menu_window"));
        find<menu>("menu").change_scene("shop");
        Assert.False(shown("menu_window") || shown("selection_window"));
        Assert.Equal(3, count("[ads] main banners reset"));
    }

    [Fact]
    public void levels_open_up_to_the_reached_one_and_a_choice_goes_to_the_shop()
    {
        launch(3);
        run("send fade end_fade");
        // With level 3 reached, the button for level 3 is enabled and the button for level 4 is
        // not.
        Assert.Equal(new[] { true, false }, find<Level_selection>("menu").levels.Skip(2).Take(2).Select(l => l.GetComponent<Button>().enabled));
        // A tap on the locked level must leave the game on the menu. Reached levels are shown
        // green and locked ones red.
        run("tap play", "tap level_4");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(new[] { Color.green, Color.green, Color.green, Color.red }, new[] { 1, 2, 3, 4 }.Select(n => find<Image>("level_" + n).color));
        Assert.True(find<Button>("level_3").enabled);
        Assert.False(find<Button>("level_4").enabled);
        // After `reached_level` is raised, `refresh_levels` has to run before the level 4 button
        // works.
        Save_Data.Instance.reached_level = 4;
        find<Level_selection>("menu").refresh_levels();
        run("tap level_4");
        Assert.Equal(4, Save_Data.Instance.current_level);
        Assert.Equal("Gun_shop", Application.loadedLevelName);
    }

    [Fact]
    public void back_keys_open_and_close_the_leave_dialog()
    {
        launch();
        // Escape opens the leave dialog and freezes time. Home closes it and restores time, and
        // Menu opens it as well.
        run("send fade end_fade", "key Escape");
        Assert.True(shown("pre_screen"));
        Assert.Equal(0, Time.timeScale);
        run("key Home");
        Assert.False(shown("pre_screen"));
        Assert.Equal(1, Time.timeScale);
        run("key Menu", "tap rate");
        // `rate` prints the store address that it opens.
        Assert.Equal("[open] https://play.google.com/store/apps/details?id=com.example.sniper", last);
        // While the app is paused, Escape does not open the dialog. Once it resumes, Escape
        // followed by `yes` quits.
        run("tap no", "send pre_close OnApplicationPause true", "key Escape");
        Assert.False(shown("pre_screen"));
        run("send pre_close OnApplicationPause false", "key Escape", "tap yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void in_play_focus_freezes_no_keeps_a_pause_and_the_limit_turns_keys_off()
    {
        mission();
        run("send pre_close OnApplicationFocus false");
        Assert.Equal(0, Time.timeScale);
        run("send pre_close OnApplicationFocus true");
        Assert.Equal(1, Time.timeScale);
        // Saying no to leaving while the game is paused keeps `timeScale` at 0.
        run("tap pause", "key Escape", "tap no");
        Assert.False(shown("pre_screen"));
        Assert.Equal(0, Time.timeScale);
        // A nonzero "limit_preclose" stops Escape from opening the dialog.
        PlayerPrefs.SetInt("limit_preclose", 1);
        run("key Escape");
        Assert.False(shown("pre_screen"));
    }

    [Fact]
    public void a_tap_released_on_a_banner_object_resets_its_banners()
    {
        launch();
        run("send fade end_fade", "send menu_window OnMouseUp");
        Assert.Equal(2, count("[ads] main banners reset"));
        run("key Escape", "send pre_screen OnMouseUp");
        Assert.Equal(2, count("[ads] backscreen banners reset"));
    }

    [Fact]
    public void the_next_launch_reads_back_level_money_and_rifles()
    {
        launch();
        Save_Data.Instance.current_level = 1;
        Save_Data.Instance.progress();
        // The money read back after the relaunch is 15, and rifle 2 counts as owned next to rifle
        // 0.
        Save_Data.Instance.unlock_weapon(2, 15);
        Engine.reset(keep_prefs: true);
        launch();
        Assert.Equal(2, Save_Data.Instance.reached_level);
        Assert.Equal(15, Save_Data.Instance.money);
        Assert.Equal(new[] { 1, 0, 1, 0 }, Save_Data.Instance.weapon_unlocked);
    }

    [Fact]
    public void progress_moves_only_from_the_furthest_level_and_stops_at_25()
    {
        launch(5);
        Save_Data sd = Save_Data.Instance;
        // Progress is made only from the furthest level: at level 3 with 5 reached, nothing
        // changes. At level 5, the reached level, the current level and the saved "Level" all move
        // to 6, and 25 is the upper limit.
        sd.current_level = 3;
        sd.progress();
        Assert.Equal(5, sd.reached_level);
        sd.current_level = 5;
        sd.progress();
        Assert.Equal(new[] { 6, 6, 6 }, new[] { sd.reached_level, sd.current_level, PlayerPrefs.GetInt("Level") });
        sd.reached_level = sd.current_level = 25;
        sd.progress();
        Assert.Equal(25, sd.reached_level);
    }
}
