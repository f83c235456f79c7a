/*
 * Drives the soldiers' behaviour through waits and named events: tricks, patrols, alarms,
 * reactions set by difficulty, shooting at the player, cover and the barrel. Random choices are
 * checked over repeated runs or by counting printed lines. Stunts do not end by themselves, so the
 * tests send `finish_stunt` wherever a soldier would otherwise stay in a roll or slide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests : Game
{
    [Fact]
    public void a_trick_is_a_roll_or_a_slide()
    {
        mission();
        Animator model = find<Animator>("soldier1");
        bool[] slid = Enumerable.Range(0, 30).Select(_ =>
        {
            // Each trick must set exactly one of `slide` and `roll`. Over 30 tricks, both must
            // appear at least once.
            run("send Soldier perform_trick");
            bool slide = model.GetBool("slide");
            Assert.NotEqual(slide, model.GetBool("roll"));
            run("send soldier1 finish_stunt");
            return slide;
        }).ToArray();
        Assert.Contains(true, slid);
        Assert.Contains(false, slid);
    }

    [Fact]
    public void an_unalarmed_soldier_walks_its_waypoints_in_a_loop()
    {
        mission();
        Enemy_Script s = soldiers()[0];
        var visits = new List<int>();
        // 200 steps of 0.1 seconds give 20 seconds of patrol. A waypoint is recorded when the
        // soldier is within 1 unit of it, and a repeat of the last recorded index is skipped.
        for (int i = 0; i < 200; i++)
        {
            run("wait 0.1");
            int at = Array.FindIndex(s.waypoints, w => Vector3.Distance(w.transform.position, s.transform.position) < 1);
            if (at >= 0 && (visits.Count == 0 || visits.Last() != at))
                visits.Add(at);
        }
        Assert.Equal(new[] { 0, 1, 0, 1 }, visits.Take(4));
    }

    [Fact]
    public void a_dead_soldier_nearby_alarms_every_soldier_once()
    {
        mission(5);
        Enemy_Script[] s = soldiers();
        // A single hit is enough for the soldier to die here. The alarm sound plays once even
        // though two soldiers are alarmed.
        s[0].GetComponent<health_script>().get_hit();
        run("wait 0.1");
        Assert.True(s[1].alarmed && s[2].alarmed);
        Assert.Equal("marker_alarmed", s[2].MM.MarkerImage.sprite.name);
        Assert.Equal(1, count("[sound] action"));
    }

    [Fact]
    public void only_a_dead_Soldier_within_15_units_alarms()
    {
        mission();
        Enemy_Script[] s = soldiers();
        s[0].GetComponent<health_script>().get_hit();
        // A body exactly 15 units away must not alarm, since otherwise the assertion below would
        // already fail.
        s[0].transform.position = s[1].transform.position + new Vector3(0, 15, 0);
        run("wait 0.5");
        // Renamed, the body raises no alarm even right next to the soldier; restoring the name
        // "Soldier" does.
        s[0].name = "Corpse";
        s[0].transform.position = s[1].transform.position;
        run("wait 0.1");
        Assert.False(s[1].alarmed);
        s[0].name = "Soldier";
        run("wait 0.1");
        Assert.True(s[1].alarmed);
    }

    [Fact]
    public void the_reaction_follows_difficulty_and_cover()
    {
        mission(10);
        Enemy_Script[] s = soldiers();
        s[0].difficulty = s[3].difficulty = 3;
        s[1].difficulty = s[2].difficulty = 1;
        Vector3 stand = s[0].transform.position, cover = s[3].waypoints[2].transform.position;
        // Two alarms in a row still play the action sound only once.
        find<GameManager>("GUI").alarm_enemies();
        find<GameManager>("GUI").alarm_enemies();
        run("wait 0.1");
        Assert.Equal(1, count("[sound] action"));
        Assert.True(s[0].ANI.GetBool("shooting") && s[1].ANI.GetBool("shooting"));
        // `s[0]` shoots from where it stands, while `s[3]`, at the same difficulty, first moves to
        // its third waypoint. The loop sends `finish_stunt` for any roll or slide on the way.
        Assert.Equal(stand, s[0].transform.position);
        Assert.False(s[3].ANI.GetBool("shooting"));
        for (int i = 0; i < 100 && !s[3].ANI.GetBool("shooting"); i++)
        {
            run("wait 0.1");
            if (s[3].ANI.GetBool("roll") || s[3].ANI.GetBool("slide"))
                run("send soldier4 finish_stunt");
        }
        Assert.True(Vector3.Distance(cover, s[3].transform.position) < 0.5f);
        Assert.True(s[3].ANI.GetBool("shooting"));
    }

    [Fact]
    public void soldier_events_shoot_at_the_player_and_take_cover()
    {
        mission();
        MeshRenderer flash = find<MeshRenderer>("flash1");
        Assert.False(flash.enabled);
        run("send soldier1 shoot");
        Assert.True(flash.enabled);
        // Four shots: each one plays "shot" and then either a hit or a miss. Every hit costs one
        // of 5 health points and adds 0.05 to `blood2`'s alpha, so 2 hits leave 3 health and an
        // alpha of 0.1.
        run("wait 0.2", "send soldier1 shoot", "send soldier1 shoot", "send soldier1 shoot");
        int hits = count("[sound] bullet_hit");
        Assert.Equal(new[] { 4, 4 - hits, 5 - hits }, new[] { count("[sound] shot"), count("[sound] bullet_miss"), find<health_script>("Player").health_points });
        Assert.Equal(0.05f * hits, find<UnityEngine.UI.Image>("blood2").color.a, 3);
        run("wait 0.2");
        Assert.False(flash.enabled);

        Enemy_Script s = soldiers()[1];
        CapsuleCollider body = s.GetComponent<CapsuleCollider>();
        // While taking cover, the soldier's collider is off, so a raycast from the player cannot
        // hit it.
        run("send soldier2 take_cover");
        Assert.False(body.enabled);
        run("send soldier2 out_of_cover");
        Assert.True(body.enabled);
        // An alarmed soldier at difficulty 3 ends its stunt at its third waypoint, crouched and
        // shooting.
        s.difficulty = 3;
        s.get_alarmed();
        Engine.send(s.gameObject, "perform_trick");
        run("send soldier2 finish_stunt");
        Assert.Equal(s.waypoints[2].transform.position, s.transform.position);
        Assert.True(s.ANI.GetBool("crouch") && s.ANI.GetBool("shooting"));
    }

    [Fact]
    public void the_barrel_explodes_alarming_all_and_hurting_soldiers_within_4_units()
    {
        mission();
        Enemy_Script[] s = soldiers();
        Vector3 player = GameObject.Find("Player").transform.position, barrel = GameObject.Find("barrel").transform.position;
        // The 61-pixel drag aims the player so that the fire below hits the barrel.
        run("drag 100 300 161 300");
        // `s[0]` is placed 3 units past the barrel, on the line from the player, which is inside
        // the 4-unit reach of the explosion. `s[1]` is outside it and is only alarmed.
        s[0].transform.position = barrel + (barrel - player) * (3 / Vector3.Distance(barrel, player));
        find<UnityEngine.UI.Button>("fire").onClick.Invoke();
        Assert.True(s[0].dead);
        Assert.False(s[1].dead);
        Assert.True(s[1].alarmed);
        Assert.Equal(1, count("[sound] explosion"));
        Assert.True(shown("explosion(Clone)"));
        Assert.False(shown("barrel"));
    }
}
