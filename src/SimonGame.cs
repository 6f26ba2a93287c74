/*
 * Runs one round of the pattern minigame. Reinitialize clears the state and picks the difficulty
 * and sequence length; StartGame then draws a random sequence and starts ShowSequence, which
 * flashes it and hands over to the player and Countdown. PadPressed checks each press against the
 * sequence. The first of Win or Lose to run ends the match: in multiplayer it writes the task
 * score and shows a result popup, and in single player it reports to singlePlayerScript.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// PATTERNS: the pads flash a sequence, then the player repeats it on the pads before the time
/// runs out. A pad out of order loses.
/// </summary>
public class SimonGame : MonoBehaviour
{
	public GameObject gameContainer;
	public Transform countdownMarker;
	public SimpleTextPopup resultPopupTemplate;
	public Image endImageEffect;
	public AudioSource winSound;
	public UnityEvent WinEvent;
	public UnityEvent LoseEvent;

	public SimonPad[] pads;
	public GameObject ListenText;
	public GameObject RepeatText;
	public float flashDelay = 0.6f;
	public float turnTime = 6f;
	public int[] normalMoves = { 3, 4, 5 };
	public int[] expertMoves = { 4, 5, 6 };

	public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
	public List<SimonPad> sequence = new List<SimonPad> ();
	public int currentMoves;
	public bool running;
	int sequenceLength;
	bool isMatchOver;
	string failString = "TIME'S UP";

	/// <summary>
	/// Must run before StartGame, which only appends to sequence: without the Clear a second round
	/// would replay the old moves plus new ones.
	/// </summary>
	void Reinitialize ()
	{
		isMatchOver = false;
		running = false;
		currentMoves = 0;
		sequence.Clear ();
		ListenText.SetActive (true);
		RepeatText.SetActive (false);
		countdownMarker.SendMessage ("UpdateTime", 1);
		if (Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0) {
			if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill) {
				difficulty = Game.instance._wildCard._isCardActive ? MiniGame.Difficulty.HARD : MiniGame.Difficulty.EASY;
			} else {
				difficulty = MiniGame.Difficulty.HARD;
			}
		} else if (Game.instance.isSinglePlayer) {
			difficulty = Game.instance._difficultyManager.Get_MG_Difficulty ();
		} else {
			difficulty = MiniGame.Difficulty.MEDIUM;
		}
		// The difficulty's enum value indexes a three-entry array, so it must be 0 to 2; for a
		// value of 1, normal play gives 4 moves and the expert level 5.
		sequenceLength = (Game.instance._difficultyManager.isExperLevel ? expertMoves : normalMoves) [(int)difficulty];
	}

	public void StartGame ()
	{
		gameContainer.SetActive (true);
		endImageEffect.gameObject.SetActive (true);
		for (int i = 0; i < sequenceLength; i++) {
			// Integer Random.Range excludes its upper bound, so every pad can be drawn, and a pad
			// may repeat.
			sequence.Add (pads [Random.Range (0, pads.Length)]);
		}
		StartCoroutine ("ShowSequence");
	}

	/// <summary>
	/// Flashes the sequence, then lets the player repeat it; mutation moves the pads round first.
	/// </summary>
	IEnumerator ShowSequence ()
	{
		ListenText.SetActive (true);
		RepeatText.SetActive (false);
		// A wait of flashDelay comes before each flash and once after the last, so four moves at
		// 0.6 s take 3 s before input opens.
		foreach (SimonPad pad in sequence) {
			yield return new WaitForSeconds (flashDelay);
			pad.SendMessage ("Animate");
		}
		yield return new WaitForSeconds (flashDelay);
		// Each pad takes the next pad's position and the last takes the first's: pads A, B, C at
		// p0, p1, p2 end at p1, p2, p0. The sequence holds pads, not places, so the player must
		// follow them.
		if (Game.instance._difficultyManager.isMutated) {
			Vector2 first = pads [0].GetComponent<RectTransform> ().anchoredPosition;
			for (int i = 0; i < pads.Length - 1; i++) {
				pads [i].GetComponent<RectTransform> ().anchoredPosition = pads [i + 1].GetComponent<RectTransform> ().anchoredPosition;
			}
			pads [pads.Length - 1].GetComponent<RectTransform> ().anchoredPosition = first;
		}
		ListenText.SetActive (false);
		RepeatText.SetActive (true);
		running = true;
		// Started by name because Win and Lose stop it with StopCoroutine("Countdown"), which only
		// finds coroutines started with a string.
		StartCoroutine ("Countdown");
	}

	IEnumerator Countdown ()
	{
		float currentTime = turnTime;
		while (currentTime > 0) {
			yield return null;
			currentTime -= Time.deltaTime;
			countdownMarker.SendMessage ("UpdateTime", currentTime / turnTime);
		}
		failString = "TIME'S UP";
		Lose ();
	}

	public void PadPressed (SimonPad pad)
	{
		if (!running) {
			return;
		}
		pad.SendMessage ("Animate");
		// Win clears running once currentMoves reaches sequence.Count, so this index stays in
		// range.
		if (pad == sequence [currentMoves]) {
			currentMoves++;
			if (currentMoves == sequence.Count) {
				Win ();
			}
		} else {
			failString = "WRONG CHOICE";
			Lose ();
		}
	}

	void Win ()
	{
		if (isMatchOver) {
			return;
		}
		isMatchOver = true;
		running = false;
		StopCoroutine ("Countdown");
		if (Game.instance.GetComponent<AudioResources> ().sfx) {
			winSound.Play ();
		}
		endImageEffect.color = Game.instance.GreenWinColor;
		endImageEffect.gameObject.SetActive (true);
		gameContainer.GetComponent<Fade> ().playGamePanelTween (true);
		if (Game.instance.isMutiPlayer) {
			Game.instance.currentPlayer.currentTask.maxScore = 1;
			Game.instance.currentPlayer.currentTask.score = 1;
			PlayerProgressScore.instance.SaveProgress (true);
			ShowPopup ("SUCCESS", WinEvent);
		} else if (Game.instance.isSinglePlayer) {
			Game.instance.singlePlayerScript.OnGamePlayed ();
		}
	}

	void Lose ()
	{
		if (isMatchOver) {
			return;
		}
		isMatchOver = true;
		running = false;
		StopCoroutine ("Countdown");
		endImageEffect.color = Game.instance.RedFailColor;
		endImageEffect.gameObject.SetActive (true);
		gameContainer.GetComponent<Fade> ().playGamePanelTween (false);
		if (Game.instance.isMutiPlayer) {
			// A loss gives partial credit: with 3 of 5 moves right the task scores 3 of 5 and the
			// popup shows 60, while a win writes 1 of 1.
			Game.instance.currentPlayer.currentTask.maxScore = sequence.Count;
			Game.instance.currentPlayer.currentTask.score = currentMoves;
			PlayerProgressScore.instance.SaveProgress (false);
			ShowPopup (failString, LoseEvent);
		} else if (Game.instance.isSinglePlayer) {
			Game.instance.singlePlayerScript.OnGameLost (failString);
		}
	}

	void ShowPopup (string result, UnityEvent onDone)
	{
		SimpleTextPopup popup = Instantiate (resultPopupTemplate);
		Game.instance.SendMessage ("DisplayPopup", popup.transform);
		popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints ().ToString ("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints ().ToString ("00") + "] points";
		popup.wellDoneText.text = result;
		// The float cast keeps the division from truncating; in ints 3 / 5 would give 0.
		popup.scoreNumber = (float)currentMoves / sequence.Count * 100;
		popup.UpdateText ();
		// WinEvent or LoseEvent fires only when the popup is dismissed; single player shows no
		// popup and never invokes them.
		popup.onDismissed.AddListener (onDone.Invoke);
	}
}
