/*
 * Switches the menu between its main and level-selection windows by hiding both and showing the
 * one named.
 */
using UnityEngine;

public class menu : MonoBehaviour {

    public GameObject menu_window;
    public GameObject selection_window;

	// Use this for initialization
	void Start () {
        change_scene("menu");

    }

    public void change_scene(string to) {
        disable_all();
        // Showing either window also calls ResetMainBanners(-1); any other name leaves both
        // windows hidden.
        if (to == "menu") {
            IAS_Manager.Instance.ResetMainBanners(-1);
            menu_window.SetActive(true);
        }
        if (to == "selection"){
            IAS_Manager.Instance.ResetMainBanners(-1);
            selection_window.SetActive(true);
        }
    }

    public void call_more_games() {
        branding.Instance.call_more_games();
    }
 
	
	// Update is called once per frame
	void Update () {
	
	}

    void disable_all() {
        menu_window.SetActive(false);
        selection_window.SetActive(false);
    }
}
