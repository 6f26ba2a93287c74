/*
 * Drains a slider from 100 toward 0 over timeAllowed seconds in 1% steps, and sets timeUp once the
 * slider reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {

	public Slider slider;
	public float timeAllowed;

	public bool timeUp;

	float totalDt;
	float timePassed;

	bool running;

	void Start () {
		timeUp = false;
		running = true;
		totalDt = 0.0f;
		timePassed = 0.0f;
		slider.value = 100;
	}

	void Update () {
		if (running)
		{
			totalDt+= Time.deltaTime;
		}

		// One step lasts timeAllowed/100 seconds; for example, with 10 s, 0.25 s elapsed passes
		// three 0.1 s steps and the slider drops to 97.
		float totalAccount = timeAllowed / 100.0f;
		float accountInCertainTime = 0;

		while (timePassed < totalDt) {
			timePassed += totalAccount;
			accountInCertainTime++;
		}

		slider.value -= accountInCertainTime;

		if (slider.value <= 0.0f) {
			timeUp = true;
		}
	}

	public void Stop() {
		running = false;
	}

	public void Reset() {
		Start();
	}
}
