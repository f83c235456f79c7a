/*
 * Relays three calls to singletons: one resets Player_gun's animator, and two play the "ready" and
 * "reload" sounds through Sound_Manager.
 */
using UnityEngine;

public class Animator_listener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void reset_animations() {
        Player_gun.Instance.reset_animator();
    }

    public void play_bolt() {
        Sound_Manager.Instance.play_sound("ready");
    }

    public void play_reload()
    {
        Sound_Manager.Instance.play_sound("reload");
    }
	
}
