/*
 * Turns the player with one-finger drags. A touch that begins left of the rightmost 300 pixels
 * records its start point and the current angles, and each move frame turns the drag distance into
 * a target yaw and pitch and rotates toward them. crouch_switch cycles three poses, swaps the
 * button sprite and fires the camera animator's "change" trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Movement : MonoBehaviour {

    public static Player_Movement Instance;

    /// <summary>
    /// Maximum degrees per second turned toward the target; with 1, a frame at 60 fps turns about
    /// 0.017 degrees.
    /// </summary>
    public float smoothing = 1;
    public Image crouch_btn;
    public Sprite[] c_buttons;
    public Animator player_cam;
    

    /// <summary>
    /// Target yaw is xAngle and target pitch is yAngle; the temp_ copies hold their values at touch
    /// start, so each drag is measured from there.
    /// </summary>
    float xAngle;
    float yAngle;
    float temp_xAngle;
    float temp_yAngle;

    [HideInInspector]
    public int pose_num = 1;

    Vector3 firstpos;
    Vector3 secondpos;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Seeds the targets from the current rotation: yaw from the Euler y and pitch from the Euler
    /// x.
    /// </summary>
    public void assign_angles()
    {
        xAngle = transform.eulerAngles.y;
        yAngle = transform.eulerAngles.x;
    }

    public void crouch_switch() {
        Sound_Manager.Instance.play_sound("crouch");
        pose_num++;
        // Cycles 1, 2, 3, 1; the sprite index is pose_num - 1, so c_buttons needs three entries.
        if (pose_num > 3) {
            pose_num = 1;
        }

        if (pose_num == 1) {
            crouch_btn.sprite = c_buttons[0];
        }
        if (pose_num == 2)
        {
            crouch_btn.sprite = c_buttons[1];
        }
        if (pose_num == 3)
        {
            crouch_btn.sprite = c_buttons[2];
        }

        player_cam.SetTrigger("change");
    }
	
	// Update is called once per frame
	void Update () {



        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                firstpos = Input.touches[0].position;

                // Touches that start in the rightmost 300 pixels do not turn the view, because the
                // same test on firstpos also gates their moves below.
                if (firstpos.x < Screen.width - 300)
                {
                    temp_xAngle = xAngle;
                    temp_yAngle = yAngle;
                }


            }
            
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {                
                secondpos = Input.touches[0].position;

                if (firstpos.x < Screen.width - 300)
                {
                    // A full-width drag adds 180 degrees of yaw and a full-height drag 90 degrees
                    // of pitch, and an upward drag lowers pitch: on a 1080-pixel-high screen, a
                    // 540-pixel upward drag lowers yAngle by 45.
                    xAngle = temp_xAngle + (secondpos.x - firstpos.x) * 180 / Screen.width;
                    yAngle = temp_yAngle - (secondpos.y - firstpos.y) * 90 / Screen.height;

                    // Pitch is held between -80 and 40 degrees.
                    if (yAngle > 40f)
                    {
                        yAngle = 40f;
                    }

                    if (yAngle < -80f)
                    {
                        yAngle = -80f;
                    }

                    Quaternion rotation = Quaternion.Euler(yAngle, xAngle, 0);

                    // The rotation only steps on frames where the touch moves, so it stops short
                    // of the target once the finger rests.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, smoothing * Time.deltaTime);
                }
            }
        }

	}
}
