/*
 * Explodes the barrel. It plays a sound, alarms every enemy, calls get_hit on each Soldier-named
 * Enemy within 4 units, spawns the explosion prefab at the barrel's position and rotation, then
 * destroys the barrel.
 */
using UnityEngine;

public class Explosivebarrel : MonoBehaviour {

	public GameObject explosion;
	void Start () 
	{
	
	}
	
	public void explode()
	{
		Sound_Manager.Instance.play_sound ("explosion");
		GameManager.Instance.alarm_enemies ();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach(GameObject em in enemies)
		{
			if(em.transform.name == "Soldier")
			{
				float distance = Vector3.Distance(transform.position,em.transform.position);
				if(distance < 4)
				{
					em.GetComponent<health_script>().get_hit();
				}
			}
		}
		Instantiate(explosion,transform.position,transform.rotation);
		Destroy (gameObject);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
