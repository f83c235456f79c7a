using UnityEngine;

/// <summary>
/// The player's rifle: the fire button shoots along the player's facing, and soldiers' shots land here.
/// </summary>
public class Player_gun : MonoBehaviour {

    public static Player_gun Instance;

    public Animator rifle_ani;

    void Start () {
        Instance = this;
    }

    public void shoot_btn() {
        rifle_ani.SetBool("shoot", true);
        Sound_Manager.Instance.play_sound("shot2");

        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            Explosivebarrel barrel = hit.transform.GetComponent<Explosivebarrel>();
            if (hit.transform.name == "Soldier")
            {
                hit.transform.GetComponent<health_script>().get_hit();
            }
            else if (barrel) {
                barrel.explode();
            }
        }
    }

    /// <summary>
    /// A soldier's shot hits or misses with even odds.
    /// </summary>
    public void shot_at() {
        if (Random.Range(0, 2) == 1)
        {
            Sound_Manager.Instance.play_sound("bullet_hit");
            GetComponent<health_script>().get_hit();
        }
        else {
            GameManager.Instance.miss_player();
        }
    }

    public void reset_animator() {
        rifle_ani.SetBool("shoot", false);
    }
}
