/*
 * Holds the game's music and sound-effect clips and plays them through three audio sources, gated
 * by two on/off flags. Awake reads the flags from PlayerPrefs and applies them as the mute state
 * of musicSource and sfxSource. Each sound-effect method returns early while the sfx flag is off,
 * then plays its clip as a one-shot through the AudioSource on this object, which the
 * RequireComponent attribute guarantees, rather than through the sfxSource field. Elimination
 * music and main-music volume are gated by the music flag instead.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioResources : MonoBehaviour {

		public AudioSource musicSource;
		public AudioSource sfxSource;
		public AudioSource elimMusicSource;

		public AudioClip buttonSFX;
		public AudioClip toggleSFX;
		public AudioClip SpNextLevel;
		public AudioClip BackButtonX;
		
		public AudioClip[] sonarLevels;
		
		public AudioClip sonarSuccess;
		public AudioClip sonarFailure;
		
		public AudioClip MGWinSound;
		public AudioClip MGFailSound;
		public AudioClip MutationSound;
		public AudioClip EliminationBgMusic;
		
		public AudioClip tutorialButton;
		
	
		/// <summary>
		/// Set these through SetMusic and SetSFX so the sources' mute state stays in step with
		/// them.
		/// </summary>
		public bool music;
		public bool sfx;
		
		void Awake(){
			LoadPreferences();
		}
		
		public void SetMusic(bool music)
		{
			this.music = music;
			musicSource.mute = !music;
		}
		
		public void SetSFX(bool sfx)
		{
			this.sfx = sfx;
			sfxSource.mute = !sfx;
		}
		
		public void PlayButtonSound()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(buttonSFX);
		}
		
		public void PlayToggleSound()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(toggleSFX);
		}
		
		public void PlaySonarSound(int level)
		{
			if (!sfx) return;
			// The level wraps around the clip count, e.g. level 7 with 5 clips plays clip 2; the
			// array must not be empty.
			GetComponent<AudioSource>().PlayOneShot(sonarLevels[level % sonarLevels.Length]);
		}
		
		public void PlayTutorialButtonSound()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(tutorialButton);
		}
		
		public void PlayBackButtonX()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(BackButtonX);
		}
		
		public void PlaySonarSuccess()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(sonarSuccess);
		}
		
		public void PlaySonarFailure()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(sonarFailure);
		}
		
		public void PlayMGFailure()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(MGFailSound);
		}
		
		public void PlayMGWin()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(MGWinSound);
		}
		
		public void PlayMutation()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(MutationSound);
		}
		
		public void PlaySpNextLevel()
		{
			if (!sfx) return;
			GetComponent<AudioSource>().PlayOneShot(SpNextLevel);
		}
		
		public void PlayElimination()
		{
			// Each call restarts the clip from the beginning, and it loops until StopElimination.
			if (!music) return;
				elimMusicSource.clip = EliminationBgMusic;
				elimMusicSource.loop = true;
				elimMusicSource.Play();
				elimMusicSource.volume = 0.5f;
		}
		
		public void StopElimination()
		{
			// Like PlayElimination, this does nothing while music is off.
			if (!music) return;
			elimMusicSource.Stop();
		}
		
		public void SetVloumeMainMusic(float vol)
		{
			// While music is off the call is ignored, so the source keeps its previous volume.
			if (!music) return;
			musicSource.volume = vol;
		}
		void LoadPreferences()
		{
				// Missing keys default to 1, so both are on at first launch; any stored value
				// other than 1 counts as off.
				SetMusic(PlayerPrefs.GetInt("music", 1) == 1);
				SetSFX(PlayerPrefs.GetInt("sfx", 1) == 1);
		}
		
		void SavePreferences()
		{
			// Writes 1 or 0, the encoding LoadPreferences reads back.
			PlayerPrefs.SetInt("music", music ? 1:0);
			PlayerPrefs.SetInt("sfx", sfx ? 1:0);
			PlayerPrefs.Save();
		}
}
