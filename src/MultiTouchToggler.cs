/*
 * Keeps a multi-touch Toggle and Game.instance.isMultiTouchToggle in step, and hides the filler
 * images while multi-touch is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiTouchToggler: MonoBehaviour{
	public Image[] fillers;
	public Toggle multiTouchToggle;
	private bool shouldPlayToggle=true;
	// Use this for initialization
	void Start () {
		CheckFillers();
		if(Game.instance.isMultiTouchToggle){
			multiTouchToggle.isOn=true;
		}else{
			multiTouchToggle.isOn=false;
		}
	}
	
	public void OnMultiTouchToggleChanged(){
		Game.instance.isMultiTouchToggle=multiTouchToggle.isOn;
		if(shouldPlayToggle)
		Game.instance.GetComponent<AudioResources>().PlayToggleSound();
		// After each change, the next sound is allowed only if multi-touch is now off. Switching
		// it on therefore plays the sound, and switching it straight back off is silent.
		shouldPlayToggle=!Game.instance.isMultiTouchToggle;
		CheckFillers();
	}
	
	private void CheckFillers(){
		if(Game.instance.isMultiTouchToggle){
			DisableFillers();
		}else{
			EnableFillers();
		}
	}
	
	private void DisableFillers(){
		for(int i=0;i<fillers.Length;i++){
			fillers[i].enabled=false;
		}
	}
	
	private void EnableFillers(){
		for(int i=0;i<fillers.Length;i++){
			fillers[i].enabled=true;
		}
	}
	
	
}
