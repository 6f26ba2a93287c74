/*
 * Plays the assigned audio source once, delay seconds after start.
 */
using UnityEngine;

public class WL_Wispher : MonoBehaviour {

    public float delay;
    public AudioSource wispher;
	void Start () {
        Invoke("speak",delay);
	}

    void speak(){
        wispher.Play();
    }
}
