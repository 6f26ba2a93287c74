/*
 * Fades out the mini-game music: StopMGTrack starts a coroutine that lowers the player's volume by
 * 0.001 * fadeSpeed each frame while it is above zero.
 */
using UnityEngine;
using System.Collections;

public class MiniGameMusicController : MonoBehaviour 
{
	public AudioClip[] clips;
	public float[] clipVolumes;

	public AudioSource player;

	public float fadeSpeed;

	public int VIEWRESULT = 0;


	public void PlayRandomMGTrack () 
	{
	}

	void SetCustomVolume (int index)
	{
		player.volume = clipVolumes [index];
	}

	public void StopMGTrack ()
	{
		StartCoroutine (FadeOut ());
	}

	IEnumerator FadeOut ()
	{
		while (player.volume > 0)
		{
			// E.g. fadeSpeed 10 removes 0.01 per frame, so a volume of 1 fades out in about 100
			// frames.
			player.volume -= 0.001f * fadeSpeed;

			if (player.volume == 0f)
				player.Stop ();

			yield return new WaitForSeconds (0f);
		}
	}
}
