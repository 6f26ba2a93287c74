/*
 * Plays the attached audio source only when the game's sound-effects setting is on.
 */
using UnityEngine;

public class PurchaseSound : MonoBehaviour {

	public void PlayMusic()
	{		
		if(Game.instance.GetComponent<AudioResources>().sfx){
			GetComponent<AudioSource>().Play();
		}
	}
	
	
}
