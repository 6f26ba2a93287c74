/*
 * Plays the assigned AudioSource whenever the public PlaySound method is called.
 */
using UnityEngine;

public class EnergyBarSoundSync: MonoBehaviour {
    public AudioSource soundToPlay;
	public void PlaySound () {
        soundToPlay.Play();
	}
}
