using UnityEngine;

public class DisableSoundEffects : MonoBehaviour
{
    public AudioSource audio;

    // Use this for initialization
    void OnEnable()
    {
        // Falls back to the AudioSource on this object when none is assigned.
        if (audio == null)
        {
            audio = gameObject.GetComponent<AudioSource>();
        }
        // Plays on every enable unless sound effects are off.
        if (Game.instance.GetComponent<AudioResources>().sfx != false)
            audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
