/*
 * Steps the loading text through three messages and can freeze this object's animator; fire_gun
 * shows the explosion and the loading panel, then deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rifle_rotation : MonoBehaviour
{


    public Text loadintxt;
    public GameObject explo;
    public GameObject loading_pannel;

    public loading_script LS;

    // Use this for initialization
    void Start()
    {
        loadintxt.text = "loading gun...";
    }

    public void change_txt1()
    {
        loadintxt.text = "searching for target...";
    }

    public void change_txt2()
    {
        loadintxt.text = "target found...";
    }

    public void stop_ani()
    {
        // Speed 0 holds the current animation frame without disabling the Animator.
        GetComponent<Animator>().speed = 0;
    }

    public void fire_gun()
    {
        explo.SetActive(true);
        loading_pannel.SetActive(true);
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
