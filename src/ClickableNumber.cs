/*
 * Tappable number tile: a click reports numberValue to the game, plays a squash tween and splash,
 * then hides the tile; the tutorial path skips the reporting and list removal.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClickableNumber : MonoBehaviour {
	public int numberValue;
	public NumbersGame game;
	public GameObject splashEffect;
	public void OnClicked () {
		game.SendMessage("OnClickNumber", numberValue);
		ScaleDown();
		// 0.25 s outlasts the two 0.1 s tweens (0.2 s in all), so the tile is back to full size
		// before it is hidden.
		Invoke("destroyIt",0.25f);
	}
	void destroyIt()
	{
		game.RemoveFromAdded(this.gameObject);
		this.gameObject.SetActive(false);
	}
	void TutorialDestroyIt()
	{
		this.gameObject.SetActive(false);
	}
	public void TutorialOnClicked () {
		ScaleDown();
		Invoke("TutorialDestroyIt",0.25f);
	}
	void SetNumber(int number)
	{
		this.numberValue=number;
		this.GetComponentInChildren<Text>().text=number.ToString();
	}
	void ScaleDown () {
		splashEffect.SetActive(true);
		LeanTween.scale(GetComponent<RectTransform>(),new Vector3(0.8f,0.8f,0.8f),0.1f).setOnComplete(ScaleUp);
	}
	void ScaleUp () {
		LeanTween.scale(GetComponent<RectTransform>(),new Vector3(1f,1f,1f),0.1f);
	}
}
