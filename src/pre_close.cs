/*
 * Shows a quit-confirmation panel on the back, home or menu key and freezes game time while the
 * panel is open, the app is paused or focus is lost. Start resets stored counters and keeps the
 * object across scene loads. Update then sets Time.timeScale every frame, and the button handlers
 * close the panel, quit, or open a store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class pre_close : MonoBehaviour {

	public GameObject pre_screen;
	public string rate_link_bundle;
	bool open;
	bool started;
	bool paused;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("gameplay",0);

		PlayerPrefs.SetInt("start_ad",0);
		PlayerPrefs.SetInt("restarts",0);

		pre_screen.SetActive(false);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Application.runInBackground = true;

		DontDestroyOnLoad(this.gameObject);
		started = true;
	}
	
	// Update is called once per frame
	void Update () {

		//Stop game
		if(Application.loadedLevel == 4){
			// In scene 4 time is only stopped here; resuming comes from focus handling or other
			// code.
			if(open || GameManager.Instance.paused || GameManager.Instance.finshed){
				Time.timeScale = 0;
			}
		}else{
			if(!open){
				Time.timeScale = 1;
			}else{
				Time.timeScale = 0;
			}
		}

		//Only take action if limit not set
		if(PlayerPrefs.GetInt("limit_preclose") == 1){
			// A stored flag of 1 disables the keys, though the time control above still runs.
			return;
		}


		//Android Back Current
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu)){
			if(paused){
				return;
			}
			if(!open){
				IAS_Manager.Instance.ResetBackscreenBanners();

				pre_screen.SetActive(true);
				open = true;

				Time.timeScale = 0;
			}else{
				no_btn();
			}
		}
	}

	void OnApplicationFocus(bool hasFocus){
		if(hasFocus){
			if(Application.loadedLevel == 4){
				if(!open && !GameManager.Instance.paused){
					Time.timeScale = 1;
				}else{
					Time.timeScale = 0;
				}

			}else{
				Time.timeScale = 1;
			}
		}else{
			Debug.Log("Has no focus");
			Time.timeScale = 0;

		}
	}

	void OnApplicationPause(bool pauseStatus) {
		paused = pauseStatus;
		// Both pausing and resuming stop time; Update or OnApplicationFocus restores it.
		Time.timeScale = 0;
	}
	//Close Action
	public void yes_btn(){
		Application.Quit();
	}

	//Stay Action
	public void no_btn(){
		pre_screen.SetActive(false);
		open = false;

		if(PlayerPrefs.GetInt("gameplay") != 1){
			Time.timeScale = 1;
		}else{
			Time.timeScale = 0;
		}
	}

	//Rate Action
	public void rate_btn(){
		Application.OpenURL("https://play.google.com/store/apps/details?id="+rate_link_bundle);
	}
}
