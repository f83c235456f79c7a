/*
 * Colours and enables the level buttons from Save_Data's reached_level, and stores the chosen
 * level before opening the gun shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_selection : MonoBehaviour {

    public GameObject[] levels;
    [HideInInspector]
    public Save_Data SD;


	// Use this for initialization
	void Start () {
        SD = Save_Data.Instance;
        // Buttons below reached_level are green and clickable, and the rest are red and disabled:
        // reached_level 3 enables indices 0 to 2.
        for (int i = 0; i < levels.Length; i++) {
            if (i >= SD.reached_level)
            {
                levels[i].GetComponent<Image>().color = Color.red;
                levels[i].GetComponent<Button>().enabled = false;
            }
            else
            {
                levels[i].GetComponent<Image>().color = Color.green;
                levels[i].GetComponent<Button>().enabled = true;
            }
        }
	}

    /// <summary>
    /// Runs the same pass as Start against the current SD.reached_level.
    /// </summary>
    public void refresh_levels() {
        for (int i = 0; i < levels.Length; i++)
        {
            if (i >= SD.reached_level)
            {
                levels[i].GetComponent<Image>().color = Color.red;
                levels[i].GetComponent<Button>().enabled = false;
            }
            else
            {
                levels[i].GetComponent<Image>().color = Color.green;
                levels[i].GetComponent<Button>().enabled = true;
            }
        }
    }
	
    /// <summary>
    /// Missions_manager opens missions[current_level - 1], so num is expected to be 1-based.
    /// </summary>
    public void select_level(int num) {
        SD.current_level = num;
        Application.LoadLevel("Gun_shop");
    }

	// Update is called once per frame
	void Update () {
	
	}
}
