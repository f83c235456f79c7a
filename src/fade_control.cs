using UnityEngine;

/// <summary>
/// Animation event at the end of the fade freezes the animator and then loads the next scene.
/// </summary>
public class fade_control : MonoBehaviour {


    public loading_script LS;

	// Use this for initialization
	void Start () {
	
	}

    public void end_fade() {
        GetComponent<Animator>().speed = 0;
        LS.load_scene();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
