/*
 * Shows each weapon as equipped, owned or for sale from Save_Data's selected weapon, unlock array
 * and money, and lets the player buy and equip. A purchase goes through buy_btn, then confirm_buy
 * or cancel_buy. confirm_buy and equip_fun write through Save_Data, re-read it with get_data and
 * redraw with assign_weapons, and play_mission opens the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon_shop : MonoBehaviour {

    public int selected_weapon;
    /// <summary>
    /// After get_data this is the same array object as Save_Data's, so writes here also change
    /// Save_Data's array.
    /// </summary>
    public int[] weapon_unlocked;
    /// <summary>
    /// Local balance that Update shows every frame; confirm_buy deducts from it before saving.
    /// </summary>
    public int money;

    public Image[] weapons_cont;
    public GameObject[] weapons_buy_btns;
    public GameObject[] weapons_equip_btns;
    public GameObject[] weapons_selected;
    public GameObject[] weapons_price_tag;

    public Text[] weapons_price_txt;
    public int[] weapons_price;

    public GameObject confirm_window;
    public GameObject no_money_window;

    public Text money_txt;

    /// <summary>
    /// Index that buy_btn remembers for confirm_buy; it is set only when the player can afford the
    /// weapon.
    /// </summary>
    int selected_to_buy;


    // Use this for initialization
    void Start () {
        get_data();
        assign_weapons();
        IAS_Manager.Instance.ResetMainBanners(-1);
	}

    void get_data() {
        selected_weapon = Save_Data.Instance.selected_weapon;
        weapon_unlocked = Save_Data.Instance.weapon_unlocked;
        money = Save_Data.Instance.money;
    }

    void assign_weapons() {

        // Every per-weapon array is indexed alongside weapon_unlocked, so each needs at least as
        // many entries.
        for (int i = 0; i < weapon_unlocked.Length; i++)
        {
            // Equipped shows green with a selected marker; owned shows equip only; locked shows
            // buy and price.
            if (weapon_unlocked[i] == 1)
            {
                if (i == selected_weapon)
                {
                    weapons_cont[i].color = Color.green;
                    weapons_buy_btns[i].SetActive(false);
                    weapons_equip_btns[i].SetActive(false);
                    weapons_selected[i].SetActive(true);
                    weapons_price_tag[i].SetActive(false);
                }
                else {
                    weapons_cont[i].color = Color.yellow;
                    weapons_buy_btns[i].SetActive(false);
                    weapons_equip_btns[i].SetActive(true);
                    weapons_selected[i].SetActive(false);
                    weapons_price_tag[i].SetActive(false);
                }
            }
            else {
                weapons_cont[i].color = Color.yellow;
                weapons_buy_btns[i].SetActive(true);
                weapons_equip_btns[i].SetActive(false);
                weapons_selected[i].SetActive(false);
                weapons_price_tag[i].SetActive(true);
                weapons_price_txt[i].text = string.Empty + weapons_price[i];
            }
        }

    }

    public void buy_btn(int index) {
        // Equal money is enough: a balance of 300 buys a weapon priced 300.
        if (money >= weapons_price[index])
        {
            confirm_window.SetActive(true);
            selected_to_buy = index;
        }
        else {
            no_money_window.SetActive(true);
        }
    }

    public void confirm_buy() {
        // A balance of 500 and a price of 300 leave 200, which unlock_weapon stores and saves as
        // the new balance; the bought weapon is then equipped.
        money -= weapons_price[selected_to_buy];
        weapon_unlocked[selected_to_buy] = 1;
        Save_Data.Instance.unlock_weapon(selected_to_buy, money);
        get_data();
        assign_weapons();
        cancel_buy();
        equip_fun(selected_to_buy);
    }

    public void cancel_buy() {
        confirm_window.SetActive(false);
        no_money_window.SetActive(false);
    }

    public void equip_fun(int index) {
        // Save_Data does not write selected_weapon to PlayerPrefs, so the choice lives only in
        // memory.
        Save_Data.Instance.set_selected_weapon(index);
        get_data();
        assign_weapons();
    }

    public void back_btn() {
        Application.LoadLevel("menu");
    }

    public void play_mission() {
        // The "start_ad" key reads 0 until it is set, so the branding call runs on the first
        // mission start and the key then stays 1 in PlayerPrefs.
        if (PlayerPrefs.GetInt("start_ad") == 0)
        {
            PlayerPrefs.SetInt("start_ad", 1);
            branding.Instance.call_admob_inter();
        }
        Application.LoadLevel("Load_gameplay");
    }

    public void more_games() {
        branding.Instance.call_more_games();
    }

    // Update is called once per frame
    void Update () {
        money_txt.text = "Money : " + money;
	}
}
