/*
 * Drives full missions through the menu, shop and loading screen, then checks the play through
 * what the HUD texts show, what the saved data holds and how many times each line was printed.
 * Each test begins from `mission()`, so the level choice, rifle events and fade happen the same
 * way before anything is checked. Time advances only by `wait` commands, and a frozen
 * `Time.timeScale` shows up as a clock that stops changing. Random outcomes, such as misses and
 * sound variants, are checked through counts and ranges rather than exact values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Game
{
    [Fact]
    public void the_clock_pads_the_shown_seconds_not_the_remaining_ones()
    {
        mission();
        // The second wait takes the seconds field from 10 to 09, so the leading zero has to come
        // from the value shown on the clock.
        run("wait 49.5");
        Assert.Equal("01:10", text("time_txt"));
        run("wait 1");
        Assert.Equal("01:09", text("time_txt"));
    }

    [Fact]
    public void only_the_chosen_mission_plays_and_the_player_spawns_at_its_point()
    {
        mission(7);
        GameObject[] missions = find<Missions_manager>("Missions").missions;
        // Level 7 maps to index 6 because the mission list counts from zero; all 25 entries are
        // checked so that any second active mission fails the test.
        Assert.Equal(new[] { 6 }, Enumerable.Range(0, 25).Where(i => missions[i].activeInHierarchy));
        Mission_info info = missions[6].GetComponent<Mission_info>();
        Transform player = GameObject.Find("Player").transform;
        Assert.Equal(info.spawn_point.position, player.position);
        Assert.Equal(info.spawn_point.rotation, player.rotation);
        Assert.Equal("Level - 07", text("level_txt"));
        Assert.Equal($"Targets 0/{info.soldiers}", text("targets_txt"));
        // A drag that starts and ends on the same pixel must leave the yaw at the spawn point's
        // yaw, compared to two decimal places.
        run("drag 100 300 100 300");
        Assert.Equal(info.spawn_point.eulerAngles.y, player.eulerAngles.y, 2);
    }

    [Fact]
    public void the_hud_counts_down_and_the_mission_fails_once_at_zero()
    {
        mission();
        // Mission 1 starts with two targets, no money and a clock showing 01:59.
        Assert.Equal(new[] { "01:59", "Targets 0/2", "0 $" }, new[] { text("time_txt"), text("targets_txt"), text("money_txt") });
        Assert.True(shown("hp5"));
        // Setting health to 3 directly shows the hp icons follow `health_points`, with hp3 still
        // shown and hp4 hidden.
        find<health_script>("Player").health_points = 3;
        run("wait 109.5");
        Assert.Equal("00:09", text("time_txt"));
        Assert.True(shown("hp3"));
        Assert.False(shown("hp4"));
        // The frames after zero must not fail the mission again, so the failure sound is counted
        // exactly once.
        run("wait 9", "wait 1.5");
        Assert.True(shown("mission_failed"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, count("[sound] mission_failed"));
    }

    [Fact]
    public void a_drag_turns_the_player_and_crouch_cycles_the_stance()
    {
        mission();
        Transform player = GameObject.Find("Player").transform;
        float yaw = player.eulerAngles.y;
        // A drag of 64 pixels to the right turns the player by 9 degrees.
        run("drag 100 300 164 300");
        Assert.Equal(yaw + 9, player.eulerAngles.y, 2);
        // Two taps go from standing to prone (pose 3) and a third tap returns to standing, so
        // three taps give three crouch sounds and three camera changes.
        run("tap crouch", "tap crouch");
        Assert.Equal(3, find<Player_Movement>("Player").pose_num);
        Assert.Equal("prone", find<Image>("crouch").sprite.name);
        run("tap crouch");
        Assert.Equal("stand", find<Image>("crouch").sprite.name);
        Assert.Equal(new[] { 3, 3 }, new[] { count("[sound] crouch"), count("[camera] change") });
    }

    [Fact]
    public void the_look_turns_at_most_smoothing_ignores_the_right_edge_and_holds_pitch()
    {
        mission();
        Transform player = GameObject.Find("Player").transform;
        Vector3 start = player.eulerAngles;
        // With `smoothing` at 5, a 900-pixel drag turns at most 5 degrees; the range allows for
        // the turn landing just under the cap.
        find<Player_Movement>("Player").smoothing = 5;
        run("drag 100 300 1000 300");
        Assert.InRange(player.eulerAngles.y - start.y, 4.5f, 5);
        find<Player_Movement>("Player").smoothing = 360;
        start = player.eulerAngles;
        // A `smoothing` of 360 takes the cap out of the way, so no turn at all means the drag was
        // ignored because it started at x 1000, near the right edge of the 1280-wide screen.
        run("drag 1000 300 100 300");
        Assert.Equal(start, player.eulerAngles);
        // 280 is 80 degrees below 360, that is, pitched downward. The two upward drags that follow
        // must end at 40 rather than keep climbing.
        run("drag 100 0 100 720");
        Assert.Equal(280, player.eulerAngles.x, 1);
        run("drag 100 720 100 0", "drag 100 720 100 0");
        Assert.Equal(40, player.eulerAngles.x, 1);
    }

    [Fact]
    public void fire_hits_the_soldier_ahead_and_the_rifle_events_reset_it()
    {
        // Level 10 puts a soldier in front of the player. Its two health points take two shots,
        // and `s[1]` is checked to make sure a shot harms only the soldier it hits.
        mission(10);
        Enemy_Script[] s = soldiers();
        run("tap fire");
        Assert.Equal(1, s[0].GetComponent<health_script>().health_points);
        run("tap fire");
        Assert.True(s[0].dead);
        Assert.False(s[1].dead);
        Animator rifle = find<Animator>("rifle");
        Assert.True(rifle.GetBool("shoot"));
        // The bolt, reload and reset events run in the same order as the rifle animation. Each
        // plays its sound once, and the reset clears `shoot`.
        run("send rifle play_bolt", "send rifle play_reload", "send rifle reset_animations");
        Assert.False(rifle.GetBool("shoot"));
        Assert.Equal(new[] { 2, 1, 1 }, new[] { count("[sound] shot2"), count("[sound] ready"), count("[sound] reload") });
    }

    [Fact]
    public void a_dead_soldier_hit_again_is_not_counted_twice()
    {
        // Three direct hits on one soldier must count one target and pay 20 once, the same 20 per
        // kill that gives 40 for two kills below.
        mission(10);
        health_script soldier = soldiers()[0].GetComponent<health_script>();
        soldier.get_hit();
        soldier.get_hit();
        soldier.get_hit();
        run("wait 0.1");
        Assert.Equal("Targets 1/4", text("targets_txt"));
        Assert.Equal(20, Save_Data.Instance.money);
    }

    [Fact]
    public void the_last_kill_completes_the_mission_once_and_opens_the_next_level()
    {
        mission();
        run("tap fire");
        // After the first kill, the marker of the soldier who died shows the dead sprite.
        Assert.Equal("marker_dead", soldiers()[0].MM.MarkerImage.sprite.name);
        run("tap fire");
        Assert.Equal(new[] { "Targets 2/2", "40 $" }, new[] { text("targets_txt"), text("money_txt") });
        Assert.Equal(40, PlayerPrefs.GetInt("money"));
        Assert.Equal(new[] { 1, 1 }, new[] { count("[sound] ambient stopped"), count("[sound] mission_comp") });
        // The completion panel waits a second after the last kill, while the money, the save and
        // the sounds change at once.
        Assert.False(shown("mission_comp"));
        run("wait 1");
        Assert.True(shown("mission_comp"));
        Assert.False(shown("radar"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, count("[ads] interstitial prepared"));
        Assert.Equal(2, Save_Data.Instance.reached_level);
        // Setting `current_level` explicitly makes the expected value after `next` certain: 1 plus
        // 1 is 2.
        Save_Data.Instance.current_level = 1;
        run("tap next");
        Assert.Equal(2, Save_Data.Instance.current_level);
        Assert.Equal("Load_gameplay", Application.loadedLevelName);
    }

    [Fact]
    public void pause_freezes_and_the_panel_buttons_leave_with_time_running()
    {
        mission();
        run("tap pause");
        string clock = text("time_txt");
        // With the game paused, two seconds of waiting must leave the clock text unchanged.
        run("wait 2");
        Assert.Equal(clock, text("time_txt"));
        Assert.True(shown("pause_menu"));
        Assert.False(shown("radar"));
        run("tap resume", "wait 2");
        Assert.NotEqual(clock, text("time_txt"));
        Assert.False(shown("pause_menu"));
        // Each button on the pause panel must restore `timeScale` to 1 before it leaves. `restart`
        // reloads the loading scene and keeps the level at 1.
        run("tap pause", "tap more_games", "tap restart");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { count("[ads] more games"), Save_Data.Instance.current_level, (int)Time.timeScale });
        Assert.Equal("Load_gameplay", Application.loadedLevelName);
        // After a restart, the rifle and fade events have to be sent again to reach the mission,
        // where the panel's `shop` and `menu` buttons can then be checked.
        run("send rifle fire_gun", "send loading_panel end_fade", "tap pause", "tap shop");
        Assert.Equal("Gun_shop", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        run("tap play", "send rifle fire_gun", "send loading_panel end_fade", "tap pause", "tap menu");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void the_player_fails_once_at_zero_health()
    {
        mission();
        health_script player = find<health_script>("Player");
        // The loop is capped at 100 shots because each soldier shot may miss; it ends as soon as
        // health reaches zero.
        for (int i = 0; i < 100 && player.health_points > 0; i++)
            run("send soldier1 shoot");
        // One more hit after death raises `blood1`'s alpha to 0.25, but the failure sound must
        // still be counted only once.
        player.get_hit();
        Assert.Equal(0.25f, find<Image>("blood1").color.a, 3);
        Assert.Equal(1, count("[sound] mission_failed"));
        run("wait 1");
        Assert.True(shown("mission_failed"));
        Assert.False(shown("radar") || shown("hp1"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void each_sound_name_plays_its_clip_over_the_looping_ambient()
    {
        mission();
        // The ambient loop starts once with the mission. Every other sound name is checked against
        // the last printed line.
        Assert.Equal(1, count("[sound] ambient (loop)"));
        string[] same = { "bullet_hit", "empty", "explosion", "shot", "shot2", "ready", "reload", "sightup", "sightdown", "headshot", "crouch", "action" };
        // Each name plays the clip of the same name, except that "comp" and "failed" map to the
        // mission_comp and mission_failed clips.
        foreach (var (name, clip) in same.Select(n => (n, n)).Append(("comp", "mission_comp")).Append(("failed", "mission_failed")))
        {
            Sound_Manager.Instance.play_sound(name);
            Assert.Equal("[sound] " + clip, last);
        }
        // Each "bullet_miss" call picks one of four clips, so 1000 calls give about 250 each. The
        // range 175 to 325 leaves room for the random spread.
        for (int i = 0; i < 1000; i++)
            Sound_Manager.Instance.play_sound("bullet_miss");
        Assert.All(new[] { 1, 2, 3, 4 }, n => Assert.InRange(count("[sound] bullet_miss" + n), 175, 325));
        Sound_Manager.Instance.stop_sounds();
        Assert.Equal("[sound] ambient stopped", last);
    }

    [Fact]
    public void the_minimap_parts_give_radius_rotation_and_rect()
    {
        // Checks the radar's fixed radius of 60, that the arrow copies the rotation it is given,
        // and that the marker group exposes its own RectTransform.
        mission();
        Assert.Equal(60, find<InnerMap>("radar").getMapRadius());
        Quaternion north = Quaternion.Euler(0, 0, 30);
        find<MapArrow>("arrow").rotate(north);
        Assert.Equal(north, find<RectTransform>("arrow").rotation);
        Assert.Same(find<RectTransform>("markers"), find<MarkerGroup>("markers").MarkerGroupRect);
    }
}
