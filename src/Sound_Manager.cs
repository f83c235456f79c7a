/*
 * Holds one AudioSource that loops the ambient clip from Start and layers one-shot effects on it,
 * each chosen by a string key through play_sound. Other scripts reach it through Instance, and
 * stop_sounds stops that source.
 */
using UnityEngine;

public class Sound_Manager : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so calls made before then find null.
    /// </summary>
    public static Sound_Manager Instance;

    AudioSource AS;

    public AudioClip ambient;
    public AudioClip bullet_miss1;
    public AudioClip bullet_miss2;
    public AudioClip bullet_miss3;
    public AudioClip bullet_miss4;
    public AudioClip bullet_hit;
    public AudioClip empty;
    public AudioClip explosion;
    public AudioClip shot;
    public AudioClip shot2;
    public AudioClip ready;
    public AudioClip reload;
    public AudioClip sightup;
    public AudioClip sightdown;
    public AudioClip headshot;
    public AudioClip crouch;
    public AudioClip action;
    public AudioClip mission_comp;
    public AudioClip mission_failed;

	// Use this for initialization
	void Start () {
        AS = GetComponent<AudioSource>();
        Instance = this;
        AS.clip = ambient;
        // Only the ambient clip loops; PlayOneShot clips play alongside it and do not replace
        // AS.clip.
        AS.loop = true;
        AS.Play();
	}

    /// <summary>
    /// Most keys match clip names, but "comp" plays mission_comp and "failed" plays mission_failed;
    /// an unmatched key plays nothing.
    /// </summary>
    public void play_sound (string S) {
        if (S == "bullet_miss")
        {
            // The upper bound is exclusive, giving 0 to 3: one even choice of the four clips.
            int i = Random.Range(0, 4);
            if (i == 0)
            {
                AS.PlayOneShot(bullet_miss1);
            }
            else if (i == 1)
            {
                AS.PlayOneShot(bullet_miss2);
            }
            else if (i == 2)
            {
                AS.PlayOneShot(bullet_miss3);
            }
            else {
                AS.PlayOneShot(bullet_miss4);
            }
            
        }
        else if (S == "bullet_hit")
        {
            AS.PlayOneShot(bullet_hit);
        }
        else if (S == "empty")
        {
            AS.PlayOneShot(empty);
        }
        else if (S == "explosion")
        {
            AS.PlayOneShot(explosion);
        }
        else if (S == "shot")
        {
            AS.PlayOneShot(shot);
        }
        else if (S == "shot2") {
            AS.PlayOneShot(shot2);
        }
        else if (S == "ready")
        {
            AS.PlayOneShot(ready);
        }
        else if (S == "reload")
        {
            AS.PlayOneShot(reload);
        }
        else if (S == "sightup")
        {
            AS.PlayOneShot(sightup);
        }
        else if (S == "sightdown")
        {
            AS.PlayOneShot(sightdown);
        }
        else if (S == "headshot")
        {
            AS.PlayOneShot(headshot);
        }
        else if (S == "crouch")
        {
            AS.PlayOneShot(crouch);
        }
        else if (S == "action")
        {
            AS.PlayOneShot(action);
        }
        else if (S == "comp")
        {
            AS.PlayOneShot(mission_comp);
        }
        else if (S == "failed")
        {
            AS.PlayOneShot(mission_failed);
        }
    }

    /// <summary>
    /// GameManager calls this before playing the completion or failure clip, so the ambient loop
    /// stops when the mission ends.
    /// </summary>
    public void stop_sounds() {
        AS.Stop();
    }
	
}
