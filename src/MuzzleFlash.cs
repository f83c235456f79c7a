/*
 * Each Shoot call shows the flash mesh for a random 0.05 to 0.2 seconds. Update counts that time
 * down and hides the mesh when it runs out.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour 
{
	private Renderer SelfRenderer;
	
	private float TimeUntilHide;
	
	private void Awake() 
	{
		SelfRenderer = GetComponent<MeshRenderer>();
		SelfRenderer.enabled = false;
	}
	
	public void Shoot() 
	{
		SelfRenderer.enabled = true;
		TimeUntilHide = Random.Range(0.05f, 0.2f);
	}
	
	private void Update() 
	{
		// Skips all work when the flash is hidden and its timer is spent.
		if (TimeUntilHide <= 0f && !SelfRenderer.enabled) 
		{
			return;
		}

		// The clamp stops the timer from going below zero.
		TimeUntilHide = Mathf.Clamp(TimeUntilHide - Time.deltaTime, 0f, int.MaxValue);
		if ( TimeUntilHide <= 0f )
		{
			SelfRenderer.enabled = false;
		}
	}
}
