/*
 * Parses a score such as [7/10] out of pointText and clears the text. After 0.5 s it grows the
 * slider by fillSpeed each frame until its value passes the computed percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PointSliderSetUp : MonoBehaviour {

	public Slider slider;
	public Text pointText; 
	public float fillSpeed;

	private float percentage;

	// Use this for initialization
	void Start ()
	{
		string[] text = pointText.text.Split ('[');
		text = text [1].Split (']');
		text = text [0].Split ('/');
		int points = int.Parse (text [0]);
		int maxPoints = int.Parse (text [1]);

		// Integer arithmetic: 7 * 100 / 10 = 70, while 2 * 100 / 3 = 66 because the remainder is
		// dropped.
		percentage = points * 100 / maxPoints;
		pointText.text = string.Empty;
		Invoke ("FillBar", 0.5f);
	}

	void FillBar ()
	{
		StartCoroutine (Fill ());
	}

	IEnumerator Fill ()
	{
		while (slider.value <= percentage) {

			yield return new WaitForSeconds (0f);
			slider.value += fillSpeed;
		}
	}
}
