/*
 * Loops a stick-removal demo. The hand visits the first three sticks in order and shrinks on each,
 * and each stick is hidden when its shrink time is up. After the third stick, the hand regrows and
 * BeginSequence restarts after 0.3 s. OnEnable picks the colour-blind or plain stick set from the
 * current player's isColorBlind flag. isCb then chooses which set BeginSequence shows and
 * DeleteStick hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickTutorial : MonoBehaviour {

	public GameObject[] stickPrefabs;
	public GameObject[] stickPrefabsCb;
	public GameObject[] stickPatterns;

	int stickIndex = 0;
	int posIndex = 0;

	public Image hand;

	public LeanTweenType t;
	public float moveTime;
	public float shrinkTime;
	public float shrinkScale;

	bool isCb;

	private Vector3 firstHandPos;

	void OnEnable()
	{
		if (Game.instance.characters [Game.instance.currentPlayerIndex].isColorBlind) {
			// stickPrefabsCb and stickPatterns are indexed up to stickPrefabs' length, so each
			// needs at least as many entries.
			for (int i = 0; i < stickPrefabs.Length; i++) {
				stickPrefabs[i].GetComponent<Image>().enabled = false;
				stickPrefabsCb[i].GetComponent<Image>().enabled = true;
				stickPatterns[i].GetComponent<Image>().enabled = true;
				string color = stickPrefabsCb[i].GetComponent<Image>().color.ToString();
				// The pattern reroll receives the stick colour as the string from Color.ToString,
				// with white as the second colour.
				stickPatterns[i].GetComponent<TrainAccessibility>().Reroll(color, Color.white);
			}
			isCb = true;
		} else {
			for (int i = 0; i < stickPrefabs.Length; i++) {
				stickPrefabs[i].GetComponent<Image>().enabled = true;
				stickPrefabsCb[i].GetComponent<Image>().enabled = false;
				stickPatterns[i].GetComponent<Image>().enabled = false;
			}
			isCb = false;
		}
	}

	void Start () {


		firstHandPos = new Vector3 (450, -250, 0);
	
	}

	public void BeginSequence()
	{
		hand.transform.localPosition = firstHandPos;
		for (int i = 0; i < stickPrefabs.Length; i++) {
			if (isCb) {
				stickPrefabsCb [i].SetActive (true);
			} else {
				stickPrefabs [i].SetActive (true);
			}
		}
		posIndex = 0;
		stickIndex = 0;
		MoveTween ();
	}

	void MoveTween()
	{
		hand.rectTransform.localScale = new Vector3 (1, 1, 1);
		// The target is the plain stick's world position, even in colour-blind mode.
		LeanTween.move (hand.gameObject, new Vector3 (stickPrefabs[posIndex].gameObject.transform.position.x, stickPrefabs[posIndex].gameObject.transform.position.y, stickPrefabs[posIndex].gameObject.transform.position.z), moveTime).setOnComplete (ShrinkTween).setEase(t);
	}

	void ShrinkTween()
	{
		posIndex++;
		// After the third stick, posIndex is 3, so stickPrefabs needs at least three entries. The
		// hand then shrinks once more into Finish instead of moving on.
		if (posIndex == 3) {
			LeanTween.scale (hand.rectTransform, new Vector3 (shrinkScale, shrinkScale, shrinkScale), shrinkTime).setEase(t).setOnComplete(Finish);
		} else {
			LeanTween.scale (hand.rectTransform, new Vector3 (shrinkScale, shrinkScale, shrinkScale), shrinkTime).setOnComplete (MoveTween).setEase(t);
		}
		// DeleteStick uses its own stickIndex. It stays in step with posIndex because both reset
		// in BeginSequence and advance once per stick.
		Invoke ("DeleteStick", shrinkTime);
	}

	void DeleteStick()
	{	

		if (isCb) {
			stickPrefabsCb [stickIndex].gameObject.SetActive (false);
		} else {
			stickPrefabs [stickIndex].gameObject.SetActive (false);
		}
		
		stickIndex ++;
	}

	void Finish()
	{
		hand.rectTransform.localScale = new Vector3 (1, 1, 1);
		// The restart re-shows the hidden sticks and puts the hand back at firstHandPos.
		Invoke ("BeginSequence", 0.3f);
	}

	void playMeTween()
	{
		BeginSequence ();
	}

	void stopMyTween()
	{
		LeanTween.cancel (hand.gameObject);
	}
}
