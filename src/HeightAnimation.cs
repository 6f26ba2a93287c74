/*
 * Each time the object is enabled, resets a RectTransform's height to zero and grows it toward
 * TargetHeight after delay. It can also play _soundClip as the growth starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeightAnimation : MonoBehaviour {
	
	public float delay;
	public bool isAttached;
	public float timeToAnimate = 2f;
	public float TargetHeight;
	public RectTransform _target;
	public AudioClip _soundClip;
	private bool canPlay = false;
	
	void OnEnable()
	{
		if (isAttached)
		{
			_target = GetComponent<RectTransform>();
		}
		_target.sizeDelta = new Vector2(_target.sizeDelta.x, 0f);
		StartCoroutine("StartEffect");
	}
	
	IEnumerator StartEffect()
	{
		float time = 0;
		yield return new WaitForSeconds(delay);
		if(_soundClip != null)
		{	
		Game.instance.audioContainer.PlaySound(_soundClip);	}
		while( time < timeToAnimate)
		{
		// Each step lerps from the current height rather than from zero, so growth slows as it
		// nears TargetHeight. The last step uses a fraction below 1.
		_target.sizeDelta = new Vector2(_target.sizeDelta.x, Mathf.Lerp(_target.sizeDelta.y,TargetHeight,time/timeToAnimate));		
		yield return null;
		time += Time.deltaTime;
		}
	}
}
