/*
 * Runs a timed revival prompt. Start shows the first character's portrait, either as a playing
 * video or as a static texture depending on the performance setting. It then starts a countdown
 * that sends a 0–1 fraction to a RectScaleTimer each frame. When confirmationTime has elapsed, the
 * RevivalPopup on this object gets onNo, unless StopAnimation has set isPaused first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class ReviveAvatar : MonoBehaviour {
		public PlayMovie playerPortraitAnimated;
		public RawImage playerPortrait;
		public GameObject normalizedTimeReceiver;
		public Animator _heartAnim;
		public AudioSource eliminationSound;
		public float confirmationTime = 3;
		public float countdownTime = 3;
		
		private bool isPaused = false;
		
		void Start () {
		
		if(Game.instance.hasImprovePerformanceEnabled==0){
			playerPortraitAnimated.videoToPlay=Game.instance.transform.GetComponent<PortraitResources>().animatedPortraits[Game.instance.characters[0].skill];
			playerPortraitAnimated.PlayVideoCaller();
		}else{
			playerPortraitAnimated.videoToPlay=Game.instance.transform.GetComponent<PortraitResources>().animatedPortraits[Game.instance.characters[0].skill];
			playerPortrait.texture=Game.instance.transform.GetComponent<PortraitResources>().portraits[Game.instance.characters[0].skill].texture;
		}
		
		
		// A zero-delay Invoke runs fill_up after Start returns rather than inside it.
		Invoke("fill_up",0);
	
		}
		
		void fill_up(){
			StartCoroutine(CountdownConfirmation());
		}
		
		private IEnumerator CountdownConfirmation() {
            _heartAnim.SetInteger("Start", 1);
            // countdownTime is reused as elapsed time, so any inspector value is overwritten here.
            countdownTime = 0;
			if(Game.instance.transform.GetComponent<AudioResources>().sfx){
				eliminationSound.Play();
			}
		
            while(countdownTime < confirmationTime) {
                yield return null;
                if (normalizedTimeReceiver != null && normalizedTimeReceiver.GetComponent<RectScaleTimer>())
                {
                    // Progress is read before this frame's delta is added: with confirmationTime 3
                    // and 1.5 s elapsed, it sends 0.5.
                    normalizedTimeReceiver.GetComponent<RectScaleTimer>().UpdateTime(countdownTime / confirmationTime);
                }
                countdownTime += Time.deltaTime;

            }
			countdownTime=0;
			// isPaused is the only gate on onNo. StopAnimation sets it and destroys the
			// RectScaleTimer, so the guarded update above skips the timer from then on.
			if(!isPaused){
			this.GetComponent<RevivalPopup>().onNo();
			}
		}
		
		public void StopAnimation(){
			isPaused=true;
			Destroy(normalizedTimeReceiver.GetComponent<RectScaleTimer>());
			StopCoroutine(CountdownConfirmation());
			
		}	
		


}
