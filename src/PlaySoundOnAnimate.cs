/*
 * Plays the clip once on Game's AudioSource when Animate is called by name.
 */
using UnityEngine;

public class PlaySoundOnAnimate : MonoBehaviour
{

    public AudioClip sound;
    void Animate()
    {
        Game.instance.GetComponent<AudioSource>().PlayOneShot(sound);
    }
}
