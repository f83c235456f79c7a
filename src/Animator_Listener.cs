/*
 * Relays four public calls that take no arguments to matching methods on the Enemy_Script in ES,
 * which must be assigned.
 */
using UnityEngine;

public class Animator_Listener : MonoBehaviour {

    
    public Enemy_Script ES;

    public void finish_stunt() {
        ES.finish_stunt();
    }

    public void shoot() {
        ES.shoot_rifle();
    }

    public void take_cover() {
        ES.in_cover();
    }

    public void out_of_cover() {
        ES.out_cover();
    }

}
