using UnityEngine;

/// <summary>
/// Loads the scene named in the inspector when told to, such as at the end of a fade.
/// </summary>
public class loading_script : MonoBehaviour {

    public string sceneToLoad;
    public bool use_ads;

	// Use this for initialization
	void Start () {
	
	}
	
	public void load_scene() {
        Application.LoadLevel(sceneToLoad);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
