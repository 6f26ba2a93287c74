/*
 * Fades in a mutation warning picture and text when the game is mutated. On enable both can be
 * reset to noAlpha, and after delayToAnimate seconds LeanTween moves their colors to fullAlpha
 * over timeToAnimate.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutationWarningEnabler : MonoBehaviour
{
	public float targetPointY;
	public float delayToAnimate = 1.1f;
	public float timeToAnimate = 0.5f;
	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public float resetPointY = -600;
	public Color fullAlpha;
    public Color noAlpha;
	public bool shouldResetOnLaunch = true;

    public Image mutationPic;
    public Text mutationText;
    
	void OnEnable()
	{
		if(Game.instance._difficultyManager.isMutated)
            Invoke("PlayTween",delayToAnimate);

        // The reset runs at once, before the delayed tween, so the warning starts hidden and then
        // fades in.
        if(shouldResetOnLaunch)
        {
            mutationPic.color = noAlpha;
            mutationText.color = noAlpha;
        }
	}

    private void PlayTween()
    {
        LeanTween.color(mutationPic.rectTransform, fullAlpha, timeToAnimate);
        LeanTween.textColor(mutationText.rectTransform, fullAlpha, timeToAnimate);
    }
}
