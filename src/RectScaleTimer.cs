/*
 * Shows the fraction sent by UpdateTime messages, such as those from CouplingGame, as a scale or a
 * bar fill. Once the fraction falls below timeToStart, two light images flash between fullLight
 * and dimLight. FlashGameLights and DimGameLights start each other on completion, and
 * AllowFlashesAgain ends the loop after timeToStart * 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RectScaleTimer : MonoBehaviour {

	public Vector3 maxScale = new Vector3(1,1,1);
	public Vector3 minScale= new Vector3 (0,0,0);
	public RectTransform target;
    public UnityEngine.UI.Image targetTimeBar;
    public bool isEliminationScreen;

    public Image gameLights;
    public Image gameLightsUp;

    public Color fullLight;
    public Color dimLight;

    public float timePerFlash;
    public float timeToStart;

    bool hasBegun;

	public void UpdateTime(float time) {
        if (isEliminationScreen)
        {
            target.localScale = Vector3.Lerp(minScale, maxScale, time);
        } else
        {
            targetTimeBar.fillAmount = (Mathf.Lerp(0, 1, time));
        }

        // hasBegun keeps later updates from starting a second flash loop.
        if (time < timeToStart && !hasBegun) {
            hasBegun = true;
            FlashGameLights();
            Invoke("AllowFlashesAgain", timeToStart * 2);
        }
	}

    void FlashGameLights() {
        // Each half of the flash lasts timePerFlash / 2, so one full cycle takes timePerFlash.
        LeanTween.color(gameLights.rectTransform, fullLight, timePerFlash / 2).setOnComplete(()=>
        {
            DimGameLights();
        });
        LeanTween.color(gameLightsUp.rectTransform, fullLight, timePerFlash / 2);
    }

    void DimGameLights()
    {
        LeanTween.color(gameLights.rectTransform, dimLight, timePerFlash / 2).setOnComplete(()=> {
            FlashGameLights();
        });
        LeanTween.color(gameLightsUp.rectTransform, dimLight, timePerFlash / 2);
    }

    void AllowFlashesAgain() {
        hasBegun = false;
        gameLights.color = dimLight;
        gameLightsUp.color = dimLight;

        // Cancelling the tweens breaks the loop in which flash and dim start each other.
        LeanTween.cancel(gameLights.gameObject);
        LeanTween.cancel(gameLightsUp.gameObject);
    }
}
