/*
 * Animates a gauge needle around Z. Setting Tween starts a chain of 0.5 s rotations to 73, 288, 0
 * and 73 degrees. tweenArm then swings to a reward-dependent random angle over timeToTween and
 * shows _Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuageArm : MonoBehaviour
{
	public float angle;
	public float timeToTween;
	public bool Tween;
	public GameObject _Text;
	public int Reward;
	public LeanTweenType tweenType = LeanTweenType.clamp;
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Update polls the flag and clears it at once, so one request starts exactly one chain;
		// the first step waits 0.5 s.
		if(Tween)
		{
			Tween = false;
			LeanTween.rotateZ(this.gameObject, 73f, 0.5f).setEase(tweenType).setOnComplete (tweenEffect).setDelay(0.5f);
		}
	}

	void tweenEffect()
	{
		LeanTween.rotateZ(this.gameObject, 288, 0.5f).setEase(tweenType).setOnComplete(tweenEffect1);
	}

	void tweenEffect1()
	{
		LeanTween.rotateZ(this.gameObject, 0, 0.5f).setEase(tweenType).setOnComplete(tweenEffect2);
	}

	void tweenEffect2()
	{
		LeanTween.rotateZ(this.gameObject, 73, 0.5f).setEase(tweenType).setOnComplete(tweenArm);

	}

	void tweenEffect3()
	{
		LeanTween.rotateZ(this.gameObject, Random.Range(290,360), 0.3f).setEase(tweenType).setOnComplete(tweenArm);

	}
	
	void tweenArm()
	{
		// Reward 1 picks 8-72 and Reward 2 picks 300-349, since integer Random.Range excludes the
		// max. Rewards other than 1, 2 and 3 keep 25.
		int randomTween = 25;
		
		if(Reward == 1)
		{
			randomTween = Random.Range(8,73);
		}
		if(Reward == 2)
		{
			randomTween = Random.Range(300,350);
		}
		if(Reward == 3)
		{
			randomTween = Random.Range(288,270);
		}
		LeanTween.rotateZ(this.gameObject, randomTween, timeToTween).setEase(tweenType);
		_Text.SetActive(true);
	}
	
}
