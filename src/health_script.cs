using UnityEngine;

/// <summary>
/// Health of the player or of a soldier; each hit takes one point. A soldier dies at 0, the player fails the
/// mission at 0; later hits change nothing.
/// </summary>
public class health_script : MonoBehaviour {

    public int health_points;

    public void get_hit() {
        if (health_points <= 0)
            return;

        health_points--;
        Enemy_Script ES = GetComponent<Enemy_Script>();
        if (ES)
        {
            if (health_points == 0)
                ES.die();
        }
        else {
            GameManager.Instance.inflict_damage();
            if (health_points == 0)
                GameManager.Instance.kill_player();
        }
    }
}
