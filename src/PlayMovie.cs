/*
 * Plays a VideoClip into a RawImage. playVideo adds or reuses a VideoPlayer, prepares the clip,
 * shows the player's texture and waits for playback to end, then raises onDoneEvent if hasEvent is
 * set. Awake saves the RawImage's first texture so that ResetSettings can restore it when a
 * playing video is stopped on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.Collections;
using UnityEngine.Events;

public class PlayMovie : MonoBehaviour
{
	public RawImage video;
	public VideoClip videoToPlay;
	public bool shouldLoop;
    public bool hasEvent;
    public bool shouldPlayOnStart;
	public UnityEvent onDoneEvent;
	
	private VideoPlayer videoPlayer;
	private VideoSource videoSource;
    public Texture _rawTexture;
    public bool shouldReset;
	void Awake()
	{
        _rawTexture = video.texture;

	}

    void OnEnable()
    {
        if(shouldPlayOnStart)
            PlayVideoCaller();

        
    }

	void OnDisable()
    {
		ResetSettings();
	}

	public void ResetSettings()
	{

        if (videoPlayer != null)
        {
            if (videoPlayer.isPlaying)
            {
                videoPlayer.Stop();
                video.texture = _rawTexture;
                // Re-arms autoplay so the video starts again the next time this object is enabled.
                shouldPlayOnStart = true;
            }
        }




	}


    public void PlayVideoCaller()
    {
        // StartCoroutine needs an active object, so calls made while it is inactive do nothing.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(playVideo());
        }
        
    }

	

	IEnumerator playVideo()
	{
		if (videoPlayer == null)
			videoPlayer = gameObject.AddComponent<VideoPlayer>();
        
        videoPlayer.playOnAwake = false;
        videoPlayer.isLooping = shouldLoop;
		videoPlayer.source = VideoSource.VideoClip;
		videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
		videoPlayer.EnableAudioTrack(0,true);
        
       
        
		videoPlayer.clip = videoToPlay;
		videoPlayer.Prepare();
		// Prepare finishes asynchronously and the player's texture is only usable once isPrepared
		// is true, so the texture swap waits for it.
		while (!videoPlayer.isPrepared)
			yield return null;

        
		video.texture = videoPlayer.texture;
		videoPlayer.Play();

		// With shouldLoop set, isPlaying stays true, so the done event is not raised for looping
		// clips.
		while (videoPlayer.isPlaying)
			yield return null;

        
        if (hasEvent)
            onDone();

        

    }



    void onDone()
    {
        onDoneEvent.Invoke();
        

    }

	public void StopVideoPlay ()
	{
		videoPlayer.Stop ();
	}
	
}
