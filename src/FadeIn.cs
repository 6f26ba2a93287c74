/*
 * Each time the object is enabled, fades an Image or Text from transparent to the color it had at
 * that moment, after delay. The objects in listToEnable are off during the fade and switched on
 * when it ends. With shouldDisable set, the object deactivates itself at the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour {

	public bool isImage = true;
	public bool isAttached = true;
	public float delay;
	public float timeToFadeIn = 2f;
	public Image targetImage;
	public Text targetText;
	public bool shouldDisable;
	private Color ColorFrom;
	private Color ColorTo;
	public GameObject[] listToEnable;
	
	void OnEnable()
	{
		//Access Image or text component of the object
		if (isImage)
		{
			// With isAttached false, the assigned targetImage is faded instead of this object's.
			if (isAttached)
			{
				targetImage = GetComponent<Image>();
			}	
			// The fade target is the color present at enable time; the start is the same color
			// with alpha 0.
			ColorTo = targetImage.color;
			ColorFrom = new Color(ColorTo.r,ColorTo.g,ColorTo.b,0f);
			targetImage.color = ColorFrom;
		}
		else
		{
			if (isAttached)
			{
				targetText = GetComponent<Text>();
			}
			ColorTo = targetText.color;
			ColorFrom = new Color(ColorTo.r,ColorTo.g,ColorTo.b,0f);
			targetText.color = ColorFrom;
		}
		
		//Disable list of object before fade in
		setObjectList(false);
		StartCoroutine("StartEffect");
	}
	void OnDisable()
	{
		if (isImage)
		{
			if (isAttached)
			{
				// Restores full alpha so a fade cut short by disabling leaves no transparent
				// component. Only the attached component is restored, not an assigned target.
				GetComponent<Image>().color = new Color(ColorTo.r, ColorTo.g, ColorTo.b, 1f);	
			}
		}
		else
		{
			if (isAttached)
			{
				GetComponent<Text>().color = new Color(ColorTo.r, ColorTo.g, ColorTo.b, 1f);	
			}
		}
	}
	IEnumerator StartEffect()
	{
		float time = 0;
		yield return new WaitForSeconds(delay);
		// time/timeToFadeIn stays below 1 inside the loop; with timeToFadeIn 2 and time 0.5, the
		// color is a quarter of the way. The exact final color is set after the loop.
		while( time < timeToFadeIn)
		{
		if (isImage)
		{
		targetImage.color = Color.Lerp(ColorFrom,ColorTo,time/timeToFadeIn);
		}
		else
		{		
		targetText.color = Color.Lerp(ColorFrom,ColorTo,time/timeToFadeIn);
		}
		yield return null;
		time += Time.deltaTime;
		}
		
		if (isImage)
		{
		targetImage.color = ColorTo;
		}
		else
		{		
		targetText.color = ColorTo;
		}
		if (shouldDisable)
		{
			// No yield follows, so setObjectList(true) below still runs after the object is
			// deactivated.
			gameObject.SetActive(false);
		}
		//enable the list of objects after fade in
		setObjectList(true);
	}
	
	private void setObjectList(bool value)
	{
		// An empty list skips the loop.
		if (listToEnable.Length != 0)
		{
			for (int i = 0; i <listToEnable.Length; i++)
			{
				listToEnable[i].SetActive(value);
			}	
		}
		
	}
}
