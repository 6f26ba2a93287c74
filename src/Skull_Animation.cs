/*
 * Drives a skull image from pointer presses in one of two modes, picked by
 * Game.instance.isMultiTouchToggle. With it off, holding fills the image over speedHandler seconds
 * and releasing drains it. A full hold flips ToggleFingure, which reverses the fill direction and
 * snaps the image to full or empty. With it on, the skull just scales up while pressed and back
 * down on release.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Skull_Animation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public Image skull;
	private bool IsScaled;
	private bool IsDown;
	public bool ToggleFingure;
	/// <summary>
	/// checkSpeed runs on each release and sets the hold time to half of confirmationTime while
	/// ToggleFingure is true, so 3 s becomes 1.5 s.
	/// </summary>
	public float confirmationTime=3f,countdownTime=0f;
	private float speedHandler;
	void Start(){
		skull.fillAmount=0;
		speedHandler=confirmationTime;
		
	}
	public void OnPointerDown(PointerEventData e)
	{
		if (!Game.instance.isMultiTouchToggle) {

						IsDown = true;
						LeanTween.scale (skull.gameObject, new Vector3 (1f, 1f, 1f), 0f);
						skull.type = Image.Type.Filled;
						SendMessage ("OnSkull_Fill_Up");
			
				} 
		if (Game.instance.isMultiTouchToggle) {
			
			IsScaled=true;
			skull.type = Image.Type.Simple;
			LeanTween.scale (skull.gameObject, new Vector3 (0f, 0f, 0f), 0f);
			SendMessage ("OnSkull_Scale_Up");
		}
	}
	public void OnPointerUp(PointerEventData e)
	{
		if (!Game.instance.isMultiTouchToggle) {
			
			IsDown = false;
			skull.type = Image.Type.Filled;
			SendMessage ("OnSkull_Fill_Down");
		} 
		if (Game.instance.isMultiTouchToggle) {
			
			IsScaled=false;
			skull.type = Image.Type.Simple;
			SendMessage ("OnSkull_Scale_Down");
		}
	}
	void OnSkull_Fill_Up()
	{
			StartCoroutine("Button_Down1");

	}
	void OnSkull_Fill_Down()
	{
		StartCoroutine ("Button_Up1");
	}
	IEnumerator Button_Down1()
	{
		// countdownTime starts at 0, so every hold, the first included, needs the full time.
		while(countdownTime<speedHandler && IsDown)
		{
			yield return null;
			if(!ToggleFingure)
			{
				skull.fillAmount+=Time.deltaTime/speedHandler;
				
			}
			else
			{
				skull.fillAmount-=Time.deltaTime/speedHandler;
			}
			countdownTime+=Time.deltaTime;
		}
		if(countdownTime>=speedHandler && IsDown)
		{
			Toggled();
			countdownTime=0f;
		}
	}
	IEnumerator Button_Up1()
	{
		checkSpeed();
		// On release the counter runs back down and undoes the fill. A new press resumes from the
		// counter's current value, so a short release costs only that much progress.
		while(countdownTime<speedHandler && !IsDown && countdownTime >= 0)
		{
			yield return null;
			if(!ToggleFingure)
			{

				skull.fillAmount-=Time.deltaTime/speedHandler;
			}
			else
			{
				skull.fillAmount+=Time.deltaTime/speedHandler;
			}
			countdownTime-=Time.deltaTime;
		}
	}


	void checkSpeed()
	{
		if (ToggleFingure) {
						speedHandler = confirmationTime / 2;
				} else {
						speedHandler = confirmationTime;
				}

	}
	void OnSkull_Scale_Up()
	{
			if(IsScaled){
				LeanTween.scale (skull.gameObject, new Vector3 (1f, 1f, 1f), 0.2f);
			}
	}
	void OnSkull_Scale_Down()
	{
			if(!IsScaled){
				LeanTween.scale (skull.gameObject, new Vector3 (0f, 0f, 0f), 0.3f);
			}
	}
	void Toggled()
	{
		ToggleFingure=!ToggleFingure;
		if(ToggleFingure)
		{
			skull.fillAmount=1f;
		}
		else
		{
			skull.fillAmount=0f;
		}
		// Started by name, so they can be stopped by name.
		StopCoroutine("Button_Up1");
		StopCoroutine("Button_Down1");
	}
	/// <summary>
	/// Clears the fill and direction, but leaves countdownTime and speedHandler as they were.
	/// </summary>
	public void Reset()
	{
		skull.fillAmount = 0;
		ToggleFingure = false;
	}
}
