/*
 * Plays the given clip through the shared game audio container, unless sound effects are switched
 * off in AudioResources.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour
{
    public void PlaySound(AudioClip clip)
    {
        if (Game.instance.GetComponent<AudioResources>().sfx == false)
            return;
        
        Game.instance.audioContainer.PlaySound(clip);
    }
}
