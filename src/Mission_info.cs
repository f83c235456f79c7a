/*
 * Per-mission data: target count and player spawn point, read by Missions_manager.
 */
using UnityEngine;

public class Mission_info : MonoBehaviour {


    public int soldiers;
    public Transform spawn_point;

}
