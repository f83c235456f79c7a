// The five scenes in build order, each built as its Unity scene holds it: the objects the scripts look up by
// name, their components and inspector fields, and the buttons wired to their handlers. Art is blank: a sprite
// or a clip is only a name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// rifles sizes every shop array and Save_Data.weapon_unlocked. levels is the count of both the
    /// level buttons and the missions, so the button level_n and mission_n line up.
    /// </summary>
    public const int rifles = 4, levels = 25;

    public static void register() =>
        Engine.register(("start", start), ("menu", menu_scene), ("Gun_shop", gun_shop), ("Load_gameplay", load_gameplay), ("gameplay", gameplay));

    /// <summary>
    /// Adding a script to an active object runs its Awake at once, before the builder sets its
    /// fields. On an object made inactive here, Awake waits until the object becomes active.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static Sprite art(string name) => new Sprite { name = name };

    static Text text(string name, GameObject parent, string words = "")
    {
        Text t = obj(name, parent).AddComponent<Text>();
        t.text = words;
        return t;
    }

    static Image image(string name, GameObject parent, string sprite, bool active = true)
    {
        Image i = obj(name, parent, active).AddComponent<Image>();
        // A null name leaves the image with no sprite, as every button's image has, so the screen
        // shows only its colour.
        i.sprite = sprite == null ? null : art(sprite);
        return i;
    }

    static GameObject button(string name, GameObject parent, Action click)
    {
        GameObject go = image(name, parent, null).gameObject;
        // A button is an image with a Button whose one listener is the handler; a tap by name
        // reaches it only while it is active.
        go.AddComponent<Button>().onClick.AddListener(click);
        return go;
    }

    static loading_script loader(string scene)
    {
        // The loader is a root object named loader, and its sceneToLoad names the scene to go to
        // next.
        var ls = obj("loader").AddComponent<loading_script>();
        ls.sceneToLoad = scene;
        return ls;
    }

    static void start()
    {
        var close = obj("pre_close").AddComponent<pre_close>();
        close.rate_link_bundle = "com.example.sniper";
        close.pre_screen = obj("pre_screen", close.gameObject);
        // pre_screen is a child of pre_close and holds the leave prompt and its three buttons; all
        // of them are active from the start.
        close.pre_screen.AddComponent<ResetIAS>().ResetBackscreen = true;
        text("leave_txt", close.pre_screen, "Leave the game?");
        button("yes", close.pre_screen, close.yes_btn);
        button("no", close.pre_screen, close.no_btn);
        button("rate", close.pre_screen, close.rate_btn);
        obj("Save_Data").AddComponent<Save_Data>().weapon_unlocked = new int[rifles];
        GameObject fade = image("fade", null, "splash").gameObject;
        fade.AddComponent<Animator>();
        fade.AddComponent<fade_control>().LS = loader("menu");
    }

    static void menu_scene()
    {
        GameObject root = obj("menu");
        var m = root.AddComponent<menu>();
        var selection = root.AddComponent<Level_selection>();
        m.menu_window = obj("menu_window", root);
        m.selection_window = obj("selection_window", root);
        m.menu_window.AddComponent<ResetIAS>().ResetMain = true;
        button("play", m.menu_window, () => { m.change_scene("selection"); selection.refresh_levels(); });
        button("more_games", m.menu_window, m.call_more_games);
        button("back", m.selection_window, () => m.change_scene("menu"));
        // n runs from 1 to levels and each lambda keeps its own n, so level_3 calls
        // select_level(3) and sits at index 2 of levels.
        selection.levels = Enumerable.Range(1, levels).Select(n => button("level_" + n, m.selection_window, () => selection.select_level(n))).ToArray();
    }

    static void gun_shop()
    {
        var shop = obj("shop").AddComponent<Weapon_shop>();
        // The prices are one per rifle, in rifle order; the array's length matches rifles.
        shop.weapons_price = new[] { 0, 100, 300, 600 };
        shop.weapons_cont = new Image[rifles];
        shop.weapons_buy_btns = new GameObject[rifles];
        shop.weapons_equip_btns = new GameObject[rifles];
        shop.weapons_selected = new GameObject[rifles];
        shop.weapons_price_tag = new GameObject[rifles];
        shop.weapons_price_txt = new Text[rifles];
        for (int i = 0; i < rifles; i++)
        {
            // n copies i because the lambdas share the loop variable, which ends at rifles;
            // without the copy, every buy and equip button would pass 4.
            int n = i;
            // Each rifle_i slot image holds its buy, equip, selected and price children, so hiding
            // the slot hides them all. The price text and the price tag are the same object.
            GameObject slot = (shop.weapons_cont[i] = image("rifle_" + i, shop.gameObject, "rifle_" + i)).gameObject;
            shop.weapons_buy_btns[i] = button("buy_" + i, slot, () => shop.buy_btn(n));
            shop.weapons_equip_btns[i] = button("equip_" + i, slot, () => shop.equip_fun(n));
            shop.weapons_selected[i] = image("selected_" + i, slot, "selected").gameObject;
            shop.weapons_price_tag[i] = (shop.weapons_price_txt[i] = text("price_" + i, slot)).gameObject;
        }
        // Both dialogs start inactive, so Find and the screen skip their buttons until the dialogs
        // are shown.
        shop.confirm_window = obj("confirm_window", shop.gameObject, false);
        text("confirm_txt", shop.confirm_window, "Buy this rifle?");
        button("confirm", shop.confirm_window, shop.confirm_buy);
        button("cancel", shop.confirm_window, shop.cancel_buy);
        shop.no_money_window = obj("no_money_window", shop.gameObject, false);
        text("no_money_txt", shop.no_money_window, "Not enough money");
        button("close", shop.no_money_window, shop.cancel_buy);
        shop.money_txt = text("money_txt", shop.gameObject);
        button("back", shop.gameObject, shop.back_btn);
        button("play", shop.gameObject, shop.play_mission);
        button("more_games", shop.gameObject, shop.more_games);
    }

    static void load_gameplay()
    {
        GameObject rifle = obj("rifle");
        rifle.AddComponent<Animator>();
        var rotation = rifle.AddComponent<Rifle_rotation>();
        rotation.loadintxt = text("loading_txt", null);
        rotation.explo = image("explosion", null, "explosion", false).gameObject;
        rotation.loading_pannel = image("loading_panel", null, "loading", false).gameObject;
        rotation.loading_pannel.AddComponent<Animator>();
        // Rifle_rotation and the loading panel's fade_control share one loader, and that loader
        // goes to gameplay.
        rotation.LS = rotation.loading_pannel.AddComponent<fade_control>().LS = loader("gameplay");
    }

    static GameObject panel(string name, GameObject gui, string title, GameManager gm)
    {
        // Each panel starts inactive with its title and four buttons wired to GameManager; the
        // caller adds any extra button. The three panels reuse the names restart, menu, shop and
        // more_games, so a tap by name reaches the first active one, which is pause_menu's if more
        // than one is shown.
        GameObject go = obj(name, gui, false);
        text(name + "_txt", go, title);
        button("restart", go, gm.restart_btn);
        button("menu", go, gm.menu_btn);
        button("shop", go, gm.visit_shop);
        button("more_games", go, gm.more_btn);
        return go;
    }

    static void gameplay()
    {
        GameObject gui = obj("GUI");
        var gm = gui.AddComponent<GameManager>();
        gm.level_txt = text("level_txt", gui);
        gm.time_txt = text("time_txt", gui);
        gm.targets_txt = text("targets_txt", gui);
        gm.money_txt = text("money_txt", gui);
        // The images hp1 to hp5 are five, as many as the player's five health points.
        gm.health_points = Enumerable.Range(1, 5).Select(n => image("hp" + n, gui, "health").gameObject).ToArray();
        gm.blood = new[] { image("blood1", gui, "blood"), image("blood2", gui, "blood") };
        gm.pause_menu = panel("pause_menu", gui, "Paused", gm);
        button("resume", gm.pause_menu, gm.pause_btn);
        gm.mission_comp = panel("mission_comp", gui, "Mission complete", gm);
        button("next", gm.mission_comp, gm.next_btn);
        gm.mission_failed = panel("mission_failed", gui, "Mission failed", gm);

        gm.radar_ob = image("radar", gui, "radar").gameObject;
        // The RectTransform takes the place of the image's Transform. A size of 200 by 120 puts
        // its local corners at x ±100 and y ±60.
        gm.radar_ob.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 120);
        gm.radar_ob.AddComponent<InnerMap>();
        GameObject arrow = image("arrow", gm.radar_ob, "arrow").gameObject;
        arrow.AddComponent<RectTransform>();
        arrow.AddComponent<MapArrow>();
        obj("markers", gm.radar_ob).AddComponent<RectTransform>().gameObject.AddComponent<MarkerGroup>();

        GameObject sound = obj("Sound_Manager");
        sound.AddComponent<AudioSource>();
        var sm = sound.AddComponent<Sound_Manager>();
        // Each public AudioClip field of Sound_Manager gets a clip named after the field, so a new
        // clip field needs no line here.
        foreach (var clip in typeof(Sound_Manager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sm, new AudioClip { name = clip.Name });

        // Player starts inactive, so its scripts and those on the camera and rifle neither Awake
        // nor Start until it is activated.
        gm.Player = obj("Player", null, false);
        GameObject cam = obj("camera", gm.Player);
        gm.gunCam = cam.AddComponent<Camera>();
        var look = gm.Player.AddComponent<Player_Movement>();
        look.smoothing = 360;
        look.player_cam = cam.AddComponent<Animator>();
        // The sprites are for stand, crouch and prone, in that order; the crouch button starts
        // with the first.
        look.c_buttons = new[] { art("stand"), art("crouch"), art("prone") };
        look.crouch_btn = button("crouch", gui, look.crouch_switch).GetComponent<Image>();
        look.crouch_btn.sprite = look.c_buttons[0];
        var gun = gm.Player.AddComponent<Player_gun>();
        GameObject rifle = obj("rifle", gm.Player);
        gun.rifle_ani = rifle.AddComponent<Animator>();
        rifle.AddComponent<Animator_listener>();
        gm.player_health = gm.Player.AddComponent<health_script>();
        gm.player_health.health_points = 5;
        button("fire", gui, gun.shoot_btn);
        button("pause", gui, gm.pause_btn);

        // The explosion prefab sits under an inactive root, so it neither shows nor runs;
        // Instantiate copies it out as a new active root.
        GameObject explosion = image("explosion", obj("prefabs", null, false), "explosion").gameObject;
        var manager = obj("Missions").AddComponent<Missions_manager>();
        // GameManager and Missions_manager hold the same array, and index 0 is mission_1.
        gm.missions = manager.missions = Enumerable.Range(1, levels).Select(n => mission(n, explosion)).ToArray();
    }

    /// <summary>
    /// Each mission faces its own way from its spawn point; its soldiers patrol on the line ahead, and some of
    /// their waypoints are cover on that line, so the fire button reaches every one. The barrel stands to the right.
    /// </summary>
    static GameObject mission(int level, GameObject explosion)
    {
        GameObject root = obj("mission_" + level, null, false);
        var info = root.AddComponent<Mission_info>();
        Quaternion facing = Quaternion.Euler(0, 15 * level, 0);
        Vector3 spawn = new Vector3(10 * level, 0, 0);
        Transform at(string name, GameObject parent, float right, float ahead)
        {
            Transform t = obj(name, parent).transform;
            // Worked for level 6, which faces 90° about y and spawns at (60, 0, 0). Ahead 20 maps
            // to (20, 0, 0) and right 3 maps to (0, 0, -3), so the barrel stands at (80, 0, -3)
            // and the first soldier at (80, 0, 0).
            t.position = spawn + facing * new Vector3(right, 0, ahead);
            return t;
        }
        info.spawn_point = at("spawn", root, 0, 0);
        // Only the spawn point gets the facing; every other point keeps the default rotation.
        info.spawn_point.rotation = facing;
        // This uses integer division: levels 1 to 4 get 2 soldiers, 5 to 9 get 3, and level 25
        // gets 7.
        info.soldiers = 2 + level / 5;
        GameObject barrel = at("barrel", root, 3, 20).gameObject;
        barrel.AddComponent<CapsuleCollider>();
        barrel.AddComponent<Explosivebarrel>().explosion = explosion;

        for (int j = 0; j < info.soldiers; j++)
        {
            float ahead = 20 + 10 * j;
            // The name must stay Soldier, because Player_gun damages a hit only when its name is
            // Soldier.
            GameObject soldier = at("Soldier", root, 0, ahead).gameObject;
            soldier.tag = "Enemy";
            soldier.AddComponent<CapsuleCollider>();
            // Levels 1 to 9 give 1 point, 10 to 19 give 2, and 20 to 25 give 3.
            soldier.AddComponent<health_script>().health_points = 1 + level / 10;
            var es = soldier.AddComponent<Enemy_Script>();
            es.speed = 1.5f;
            es.patrol = true;
            // Difficulty cycles through 1, 2 and 3 with level plus j: level 1 gives its soldiers 1
            // and 2, and level 3 gives 3 and 1.
            es.difficulty = 1 + (level - 1 + j) % 3;
            // Even j get the two waypoints at ahead and ahead + 6; odd j also get the cover point
            // at ahead + 8. Being children of the soldier, they are destroyed with it.
            es.waypoints = new[] { at("waypoint", soldier, 0, ahead), at("waypoint", soldier, 0, ahead + 6), at("cover", soldier, 0, ahead + 8) }
                .Take(j % 2 == 0 ? 2 : 3).Select(t => t.gameObject).ToArray();
            foreach (GameObject waypoint in es.waypoints)
                waypoint.AddComponent<waypoint_setup>().cover = waypoint.name == "cover";
            es.markers = new[] { art("marker"), art("marker_alarmed"), art("marker_dead") };
            es.MM = soldier.AddComponent<MapMarker>();
            es.MM.MarkerImage = image("marker" + (j + 1), soldier, "marker");
            GameObject model = obj("soldier" + (j + 1), soldier);
            es.ANI = model.AddComponent<Animator>();
            model.AddComponent<Animator_Listener>().ES = es;
            GameObject flash = obj("flash" + (j + 1), model);
            flash.AddComponent<MeshRenderer>();
            es.MF = flash.AddComponent<MuzzleFlash>();
        }
        return root;
    }
}
