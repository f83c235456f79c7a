/*
 * Keeps level, money, weapon and selection state in one object that survives scene loads. Start
 * reads it from PlayerPrefs, and it is written back after each change to progress, purchases or
 * money; selected_weapon and current_level are kept only in memory.
 */
using UnityEngine;

public class Save_Data : MonoBehaviour {

    public static Save_Data Instance;

    public int reached_level;
    public int current_level;
    public int selected_weapon;
    public int money;

    public int[] weapon_unlocked;

	// Use this for initialization
	void Start () {
        // Instance is set here, so another script that reads it earlier gets null.
        Instance = this;
        Load();
        DontDestroyOnLoad(this.gameObject);
	}

    public void progress() {
        // Advances only when the furthest level was just played and it is not 25: reached 4 and
        // current 4 gives reached 5 and current 5, while replaying level 2 changes nothing.
        if (reached_level == current_level && current_level != 25) {
            reached_level++;
            Save();
            prepare_next_level();
        }
    }

    void Save() {
        PlayerPrefs.SetInt("Level", reached_level);
        PlayerPrefs.SetInt("money", money);
        for (int i = 0; i < weapon_unlocked.Length; i++) {
            PlayerPrefs.SetInt("W" + i, weapon_unlocked[i]);
        }
    }

    void Load() {
        reached_level = PlayerPrefs.GetInt("Level");
        money = PlayerPrefs.GetInt("money");
        for (int i = 0; i < weapon_unlocked.Length; i++)
        {
            weapon_unlocked[i] = PlayerPrefs.GetInt("W" + i);
        }
        // Missing keys read as 0, so 0 means no saved data: weapon 0 is unlocked and level 1 is
        // opened and saved.
        if (reached_level == 0) {
            weapon_unlocked[0] = 1;
            reached_level= 1;
            Save();
        }
    }

    public void prepare_next_level() {

        current_level = reached_level;
    }

    public void set_selected_weapon(int index) {
        selected_weapon = index;
    }

    public void unlock_weapon(int index, int money_spent) {
        weapon_unlocked[index] = 1;
        // Takes the balance left after the purchase, not the price spent.
        money = money_spent;
        Save();
    }

    public void add_money(int amount) {
        money += amount;
        Save();
    }

	// Update is called once per frame
	void Update () {
	
	}
}
