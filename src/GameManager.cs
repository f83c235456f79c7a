/*
 * Runs one mission in the gameplay scene. Missions_manager calls spawn_player with the spawn point
 * and target count, and Update then counts down the clock and redraws health, time, targets and
 * money every frame. A kill that reaches the target count, or an expired clock, leads through
 * waitAsec to the complete or failed panel. Time.timeScale is set to 0 when paused or finished,
 * and set back to 1 by resuming and by every button that loads a scene, because the scale carries
 * over between scenes. Money and level progress go through the persistent Save_Data held in SD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so it is null until this object's Start has run.
    /// </summary>
    public static GameManager Instance;
    public Camera gunCam;

    public GameObject[] health_points;
    public Image[] blood;
    /// <summary>
    /// With secs starting at 0, the first frame rolls mins to 1 and secs to 59, so the clock starts
    /// at 01:59 and runs about two minutes.
    /// </summary>
    int mins = 2;
    public Text level_txt;
    public Text time_txt;
    public Text targets_txt;

    [HideInInspector]
    public Save_Data SD;
    /// <summary>
    /// Copied from SD.current_level in Start and used only for the level label.
    /// </summary>
    int lvl_num;

    public GameObject[] missions;

    //Player Health
    int health;
    public health_script player_health;

    //PAuse_bt's
    public GameObject pause_menu;
    public GameObject mission_comp;
    public GameObject mission_failed;

    //Radar obj
    public GameObject radar_ob;

    //Player spawn
    public GameObject Player;

    //Missions
    float secs;
    /// <summary>
    /// Cleared when the clock runs out, so the timer calls kill_player only once.
    /// </summary>
    bool counting;
    public bool paused;
    /// <summary>
    /// spawn_player sets soldiers and kill_soldier raises killed; completion fires when the two are
    /// equal.
    /// </summary>
    int soldiers;
    int killed;

    /// <summary>
    /// Latch that lets alarm_enemies act only on its first call.
    /// </summary>
    bool enemies_alarmed;

    /// <summary>
    /// Blood overlay alpha: it starts at 0 and rises by 0.05 on each inflict_damage call.
    /// </summary>
    float Alpha_;

    public Text money_txt;

    /// <summary>
    /// Set when either end panel opens.
    /// </summary>
    public bool finshed;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        // Relies on Save_Data.Instance already being set when this Start runs.
        SD = Save_Data.Instance;

        lvl_num = SD.current_level;

        assign_level();

        counting = true;

        //--set the blood panels alpha
        Color C = blood[0].color;
        Color C2 = blood[1].color;
        C.a = Alpha_;
        C2.a = Alpha_;
        blood[0].color = C;
        blood[1].color = C2;
    }

    void assign_level()
    {
        // Pads single digits: level 7 shows "Level - 07" and level 12 shows "Level - 12".
        if (lvl_num < 10)
        {
            level_txt.text = "Level - 0" + lvl_num;
        }
        else {
            level_txt.text = "Level - " + lvl_num;
        }
    }

    // Update is called once per frame
    void Update()
    {

        //Player Health
        health = player_health.health_points;
        // Shows the first health icons and hides the rest: health 3 with five icons shows indices
        // 0 to 2 and hides 3 and 4, and health of zero or less hides all of them.
        for (int i = 0; i < health_points.Length; i++)
        {
            if (i >= health)
            {
                health_points[i].SetActive(false);
            }
            else {
                health_points[i].SetActive(true);
            }
        }



        if (counting) {
            secs -= Time.deltaTime;
            // At zero, a minute is borrowed and secs restarts at 59, which drops the part below
            // zero; with no minutes left the player is killed once and counting stops.
            if (secs <= 0)
            {
                if (mins > 0)
                {
                    secs = 59;
                    mins -= 1;
                }
                else
                {
                    kill_player();
                    counting = false;
                }
            }

        }

        if (Mathf.Ceil(secs) < 10)
        {
            // Ceil keeps the display from showing 0 while time remains. The padding tests the shown
            // value, so 9.5 seconds shows ":10" and 8.5 shows ":09".
            time_txt.text = "0" + mins + ":0" + (int)Mathf.Ceil(secs);
        }
        else {
            time_txt.text = "0" + mins + ":" + (int)Mathf.Ceil(secs);
        }


        targets_txt.text = "Targets " + killed + "/" + soldiers;

        money_txt.text = SD.money + " $";
    }


    /// <summary>
    /// Stores the target count, moves the player object to the spawn transform and enables it, then
    /// reseeds Player_Movement's look angles from that rotation so the first drag starts from the
    /// spawn facing.
    /// </summary>
    public void spawn_player(Transform to, int sol)
    {
        soldiers = sol;

        Player.transform.position = to.position;
        Player.transform.rotation = to.rotation;

        Player.gameObject.SetActive(true);

        Player.GetComponent<Player_Movement>().assign_angles();

        Debug.Log("Mission Start");
    }

    public void kill_soldier()
    {
        killed++;
        // Each kill pays 20, and Save_Data saves it at once.
        SD.add_money(20);
        // Completion fires only on the kill that makes killed equal to soldiers; the ambient loop
        // is stopped before the completion clip plays.
        if (killed == soldiers)
        {
            Sound_Manager.Instance.stop_sounds();
            Sound_Manager.Instance.play_sound("comp");
            StartCoroutine(waitAsec(1, "comp"));
        }
    }

    public void kill_player()
    {
        Sound_Manager.Instance.stop_sounds();
        Sound_Manager.Instance.play_sound("failed");
        StartCoroutine(waitAsec(1, "fail"));
    }

    public void miss_player() {
        Sound_Manager.Instance.play_sound("bullet_miss");
    }

    public void alarm_enemies() {
        if (enemies_alarmed)
            return;

        enemies_alarmed = true;
        // Only objects tagged Enemy whose name is exactly "Soldier" are alarmed; other tagged
        // objects are skipped.
        GameObject[] enem = GameObject.FindGameObjectsWithTag("Enemy");
        Sound_Manager.Instance.play_sound("action");
        foreach (GameObject li in enem) {
            if (li.transform.name == "Soldier")
            {
                li.GetComponent<Enemy_Script>().get_alarmed();
            }
        }

    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so pausing during this second delays the panel; after
    /// the wait, time is frozen before either panel shows.
    /// </summary>
    IEnumerator waitAsec(float sec, string to) {
        yield return new WaitForSeconds(sec);

        Time.timeScale = 0;

        // "comp" also calls progress, so Save_Data can open the next level, while "fail" does not;
        // any other value only freezes time.
        if (to == "comp")
        {
            mission_comp.SetActive(true);
            radar_ob.SetActive(false);
            branding.Instance.prepare_ads();
            PlayerPrefs.SetInt("gameplay", 1);
            IAS_Manager.Instance.ResetMainBanners(-1);
            finshed = true;
            progress();
        }else if(to == "fail") {
            radar_ob.SetActive(false);
            mission_failed.SetActive(true);
            branding.Instance.prepare_ads();
            PlayerPrefs.SetInt("gameplay", 1);
            IAS_Manager.Instance.ResetMainBanners(-1);
            finshed = true;
        }
    }

    public void inflict_damage() {
        // Twenty calls bring the overlay to alpha 1.0, and nothing in this class lowers Alpha_.
        Alpha_ += .05f;
        Color C = blood[0].color;
        Color C2 = blood[1].color;

        C.a = Alpha_;
        C2.a = Alpha_;
        
        blood[0].color = C;
        blood[1].color = C2;
    }

    public void progress() {
        SD.progress();
    }


    //--------------------------------Buttons------------------------------

    public void pause_btn() {
        // Toggles the pause. Resuming restores timeScale 1 and sets "gameplay" to 0; pausing sets
        // timeScale 0, sets the key to 1, shows the pause menu and hides the radar.
        if (paused)
        {
            paused = false;
            Time.timeScale = 1;
            PlayerPrefs.SetInt("gameplay", 0);
            pause_menu.SetActive(false);
            radar_ob.SetActive(true);
            
        }
        else
        {
            paused = true;
            Time.timeScale = 0;
            PlayerPrefs.SetInt("gameplay", 1);
            pause_menu.SetActive(true);
            radar_ob.SetActive(false);

            IAS_Manager.Instance.ResetMainBanners(-1);
            
        }
    }

    public void menu_btn() {
        PlayerPrefs.SetInt("gameplay", 0);
        Time.timeScale = 1;
        // Loads build index 1; timeScale is reset first because it persists across scene loads.
        Application.LoadLevel(1);
    }

    public void visit_shop() {
        PlayerPrefs.SetInt("gameplay", 0);
        Time.timeScale = 1;
        Application.LoadLevel("Gun_shop");
    }

    public void more_btn() {
        branding.Instance.call_more_games();
    }

    public void next_btn() {
        PlayerPrefs.SetInt("gameplay", 0);
        Time.timeScale = 1;
        // Copies reached_level into current_level before the gameplay scene reloads, so the
        // furthest opened level is played next.
        SD.prepare_next_level();
        branding.Instance.call_admob_inter();
        Application.LoadLevel("Load_gameplay");
    }

    public void restart_btn() {
        // Leaves current_level as it is, so the same mission plays again.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("gameplay", 0);
        branding.Instance.call_admob_inter();
        Application.LoadLevel("Load_gameplay");
    }



}
