using UnityEngine;

/// <summary>
/// Marks a waypoint; cover tells whether it counts as a cover position.
/// </summary>
public class waypoint_setup : MonoBehaviour {

    public bool cover;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
