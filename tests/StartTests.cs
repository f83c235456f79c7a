using UnityEngine;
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
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("W0") });
        Animator fade = find<Animator>("fade");

        run("send fade end_fade");
        Assert.Equal(0, fade.speed);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.True(shown("pre_close") && shown("Save_Data") && shown("play"));
    }
}
