/*
 * Runs a soldier's behaviour. While not alarmed it walks its waypoints in a loop and raises the
 * alarm if a dead soldier lies within 15 units. Once alarmed, the difficulty setting decides
 * whether it opens fire on the spot, runs to a random cover waypoint, or picks one of these at
 * random. Update stops all behaviour once dead is set. The public methods let other components
 * fire the rifle, toggle the collider for cover, end a roll or slide, and kill the soldier.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy_Script : MonoBehaviour 
{
	public MapMarker MM;
	private Transform target;
	public Animator ANI;
	
	public float speed;
	/// <summary>
	/// Index into waypoints. It starts at 0, so Start targets the first waypoint, and waypoints
	/// must not be empty.
	/// </summary>
	private int cur_t;

	public bool patrol;
	private bool running;
	private bool shooting;
	private bool trick_rolled;
	
	public int difficulty;

	public GameObject[] waypoints;
	private List<Transform>  cover = new List<Transform>();

	public bool alarmed;
	public Sprite[] markers;

	[HideInInspector] public Transform player;
	[HideInInspector] public bool dead;

	private CapsuleCollider self_collider;
	private GameObject[] other_enemies;

	public MuzzleFlash MF;
	
	void Start () 
	{
		other_enemies = GameObject.FindGameObjectsWithTag("Enemy");

		self_collider = GetComponent<CapsuleCollider> ();
		player = GameObject.Find ("Player").transform;
		target = waypoints[cur_t].transform;
	}

	void Update()
	{
		if (dead) 
		{
			return;
		}

		if (!alarmed) 
		{
			natural_update ();
		} 
		else 
		{
			alarmed_update ();
		}
	}

	public void get_alarmed()
	{
		// This guard means the cover list is filled and the marker sprite changed only once per
		// soldier.
		if (alarmed || dead)
			return;
		
		alarmed = true;
		MM.MarkerImage.sprite = markers [1];
		
		// Difficulty values other than 1, 2 and 3 leave the soldier alarmed but neither shooting
		// nor running, so alarmed_update does nothing for it.
		if (difficulty == 1) 
		{
			start_shooting ();
		} 
		else if (difficulty == 2) 
		{
			// The integer Random.Range excludes its maximum, so this yields 0 or 1, a 50% chance.
			if(Random.Range(0,2) == 1)
			{
				start_shooting();
				
			}
			else
			{
				run_for_cover();
				
			}
		} 
		else if (difficulty == 3) 
		{
			run_for_cover ();
		}
	}

	void alarmed_update()
	{
		if (shooting) 
		{
			target = player;
			transform.LookAt (target);
			ANI.SetFloat ("Force", 0);
			ANI.SetBool ("shooting", true);
			ANI.SetBool ("gunplay", true);
		} 

		if (running) 
		{
			// Runs at twice patrol speed along the facing that run_for_cover set with LookAt.
			transform.Translate (Vector3.forward * speed * Time.deltaTime * 2);
			float distance = Vector3.Distance (transform.position, target.position);
			// The 3.5 to 4 unit band is checked only until trick_rolled is set, so at most one
			// trick is rolled per run. A trick clears running, which halts movement until
			// finish_stunt moves the soldier onto the target.
			if(distance < 4 && distance > 3.5f && !trick_rolled)
			{
				if(Random.Range(0,2) == 1)
				{
					perform_trick();
					trick_rolled = true;
				}
				else
				{
					trick_rolled = true;
				}
			}

			// Arriving within half a unit of cover switches to shooting, which from then on faces
			// the player every frame.
			if(distance < 0.5f)
			{
				running = false;
				shooting = true;
			}
		}
	}

	void natural_update()
	{
		if (patrol) 
		{
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
			ANI.SetFloat ("Force", 0.5f);
			transform.LookAt (target);
			float distance = Vector3.Distance (transform.position, target.position);
			if(distance <0.5f)
			{
				change_target();
			}
		}
		
		// Runs every frame over every Enemy-tagged object. Only those named Soldier are checked,
		// and each must carry an Enemy_Script. Once get_alarmed sets alarmed, Update no longer
		// reaches this loop.
		foreach (GameObject oth_enemy in other_enemies) 
		{
			if(oth_enemy.transform.name == "Soldier" && oth_enemy.GetComponent<Enemy_Script>().dead)
			{
				float distance = Vector3.Distance (transform.position, oth_enemy.transform.position);
				if(distance < 15)
				{
					get_alarmed();
					GameManager.Instance.alarm_enemies();
				}
			}
		}
	}

	void perform_trick()
	{
		running = false;
		if(Random.Range(0,2) == 1)
		{
			ANI.SetBool ("roll", true);
		}
		else
		{
			ANI.SetBool ("slide", true);
		}
	}

	void start_shooting()
	{
		shooting = true;
	}

	public void shoot_rifle()
	{
		MF.Shoot();
		Sound_Manager.Instance.play_sound("shot");
		
		player.GetComponent<Player_gun> ().shot_at ();
		
	}

	public void in_cover()
	{
		self_collider.enabled = false;
	}

	public void out_cover()
	{
		self_collider.enabled = true;
	}

	void run_for_cover()
	{
		bool new_target = false;

		for (int i = 0; i < waypoints.Length; i++) 
		{
			// Every waypoint needs a waypoint_setup component, or this lookup fails.
			if(waypoints[i].GetComponent<waypoint_setup>().cover)
			{
				cover.Add(waypoints[i].transform);
				new_target = true;
			}
		}


		if (new_target) 
		{
			running = true;
			// The upper bound is exclusive, so the index is always valid for a non-empty cover
			// list.
			target = cover[Random.Range(0,cover.Count)];
			transform.LookAt(target);
			ANI.SetFloat ("Force", 1);
		} 
		else 
		{
			// With no cover waypoint, the soldier shoots from where it stands.
			shooting = true;
		}
	}

	void change_target()
	{
		cur_t += 1;
		// Wraps around the list: with three waypoints, index 2 becomes 3 and is reset to 0.
		if (cur_t >= waypoints.Length) 
		{
			cur_t = 0;
		}
		target = waypoints [cur_t].transform;
	}

	public void finish_stunt()
	{
		ANI.SetBool ("slide", false);
		ANI.SetBool ("roll", false);
		ANI.SetBool ("crouch", true);
		// Snaps the soldier onto the cover point, since the trick stopped it before it arrived.
		transform.position = target.position;
		start_shooting ();
		
	}

	public void die()
	{
		dead = true;
		GetComponent<CapsuleCollider> ().enabled = false;
		GameObject.Find ("GUI").GetComponent<GameManager> ().kill_soldier ();

		MM.MarkerImage.sprite = markers [2];
	}
}
