/*
 * Plays sound effects through one shared AudioSource, gated by the sfx flag on the AudioResources
 * component of Game.instance. With sfx off, checkSoundsState mutes every AudioSource in the scene
 * except those on objects whose name contains "Camera".
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour
{

	public AudioSource soundPlayer;

	public AudioSource[] audio;
	public float count;

	public float Timer = 3;
	// Use this for initialization
	void Start ()
	{
	
	}

	void checkSoundsState()
	{
		if (Game.instance.GetComponent<AudioResources> ().sfx == true) {
			// Sound is on... nothign to change 
			return;
		}
		audio = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
		Debug.Log ("ok");
		foreach (AudioSource a in audio) {
			if (a.gameObject.name.Contains ("Camera") == false) {
				a.mute = true;
			}
		}

	}

	public void PlaySound(AudioClip clip)
    {
		
		if (Game.instance.GetComponent<AudioResources>().sfx == false) {
			return;
		}
        // Assigning the clip before Play replaces whatever soundPlayer was playing, so only one
        // effect sounds at a time.
        soundPlayer.clip = clip;
		
        soundPlayer.Play();
        
		
    }

}
