/*
 * Activates the mission that matches the saved current level and deactivates the others, then
 * hands its spawn point and soldier count to GameManager.spawn_player.
 */
using UnityEngine;

public class Missions_manager : MonoBehaviour {

    public GameObject[] missions;

    Transform spawn;
    int num_soldiers;

    // Use this for initialization
    void Start()
    {
        // current_level is 1-based, so level 3 selects missions[2]; objects named "Save_Data" and
        // "GUI" must be findable at this point.
        int num = GameObject.Find("Save_Data").GetComponent<Save_Data>().current_level - 1;

        for (int i = 0; i < missions.Length; i++)
        {

            if (num == i)
            {
                missions[i].SetActive(true);
                spawn = missions[i].transform.GetComponent<Mission_info>().spawn_point;
                num_soldiers = missions[i].transform.GetComponent<Mission_info>().soldiers;
            }
            else {
                missions[i].SetActive(false);
            }
        }

        GameObject.Find("GUI").GetComponent<GameManager>().spawn_player(spawn, num_soldiers);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
