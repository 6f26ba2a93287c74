/*
 * Runs one round of the pulse minigame. Reinitialize resets the rings and picks the difficulty,
 * which sets pulseTime. StartGame calls Pulse, which tweens the outer ring from outerStartSize to
 * zero and loses through RingMissed if the tween completes. OnTap cancels the tween and scores
 * when the ring's scale is within tolerance of innerSize, starting the next Pulse until every
 * score ring is lit. Win and Lose each end the match once, writing the task score in multiplayer
 * or reporting to singlePlayerScript in single player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// PULSE: a ring shrinks toward the inner ring, and a tap while the two meet scores. Three scores
/// win; a tap that misses, or a ring that shrinks past the inner ring, loses.
/// </summary>
public class SonarGame : MonoBehaviour
{
	public GameObject gameContainer;
	public Transform countdownMarker;
	public SimpleTextPopup resultPopupTemplate;
	public Image endImageEffect;
	public AudioSource winSound;
	public UnityEvent WinEvent;
	public UnityEvent LoseEvent;

	public RectTransform outerRing;
	public RectTransform innerRing;
	public GameObject[] scoreRings;
	public float outerStartSize = 1f;
	public float innerSize = 0.5f;
	public float tolerance = 0.08f;
	public float easyTime = 2.5f;
	public float mediumTime = 2f;
	public float hardTime = 1.5f;
	public float expertFactor = 0.8f;

	public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
	public int currentMoves;
	public bool running;
	float pulseTime;
	bool isMatchOver;
	string failString = "MISSED";

	void Reinitialize ()
	{
		isMatchOver = false;
		running = false;
		currentMoves = 0;
		// Cancelled first so that a tween left from an earlier round cannot finish and call
		// RingMissed during the new one.
		LeanTween.cancel (outerRing.gameObject);
		outerRing.localScale = new Vector3 (outerStartSize, outerStartSize, 1f);
		// Resets innerSize as well as the ring's scale, since mutation moves both on each pulse.
		SetInnerRing (0.5f);
		for (int i = 0; i < scoreRings.Length; i++) {
			scoreRings [i].SetActive (false);
		}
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
		// Any difficulty other than EASY or MEDIUM gets hardTime; the expert level then scales it,
		// so MEDIUM at expert is 2 × 0.8 = 1.6 s.
		pulseTime = difficulty == MiniGame.Difficulty.EASY ? easyTime : difficulty == MiniGame.Difficulty.MEDIUM ? mediumTime : hardTime;
		if (Game.instance._difficultyManager.isExperLevel) {
			pulseTime *= expertFactor;
		}
	}

	public void StartGame ()
	{
		gameContainer.SetActive (true);
		endImageEffect.gameObject.SetActive (true);
		running = true;
		Pulse ();
	}

	/// <summary>
	/// Sends the ring in from its start size; mutation moves the inner ring each time.
	/// </summary>
	void Pulse ()
	{
		if (Game.instance._difficultyManager.isMutated) {
			SetInnerRing (Random.Range (0.3f, 0.7f));
		}
		outerRing.localScale = new Vector3 (outerStartSize, outerStartSize, 1f);
		Game.instance.GetComponent<AudioResources> ().PlaySonarSound (currentMoves);
		LeanTween.scale (outerRing, Vector3.zero, pulseTime).setOnComplete (RingMissed);
	}

	void SetInnerRing (float size)
	{
		innerSize = size;
		innerRing.localScale = new Vector3 (size, size, 1f);
	}

	void Update ()
	{
		if (running) {
			// The marker follows the ring itself: it reads 1 at the start size and 0.5 when a ring
			// starting at 1 reaches an inner ring of 0.5.
			countdownMarker.SendMessage ("UpdateTime", outerRing.localScale.x / outerStartSize);
		}
	}

	/// <summary>
	/// A pointer-down on the board.
	/// </summary>
	public void OnTap ()
	{
		if (!running) {
			return;
		}
		LeanTween.cancel (outerRing.gameObject);
		// Only the x scale is compared: with innerSize 0.5 and tolerance 0.08, a tap scores while
		// the ring is between 0.42 and 0.58.
		if (Mathf.Abs (outerRing.localScale.x - innerSize) <= tolerance) {
			Game.instance.GetComponent<AudioResources> ().PlaySonarSuccess ();
			// Win comes when currentMoves reaches scoreRings.Length, so the index stays in range;
			// scoreRings must not be empty, or the modulo divides by zero.
			scoreRings [currentMoves % scoreRings.Length].SetActive (true);
			currentMoves++;
			if (currentMoves == scoreRings.Length) {
				Win ();
			} else {
				Pulse ();
			}
		} else {
			failString = "MISSED";
			Lose ();
		}
	}

	void RingMissed ()
	{
		failString = "TIME'S UP";
		Lose ();
	}

	void Win ()
	{
		if (isMatchOver) {
			return;
		}
		isMatchOver = true;
		running = false;
		// No tween cancel here, because OnTap, the only caller, has already cancelled it.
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
		LeanTween.cancel (outerRing.gameObject);
		Game.instance.GetComponent<AudioResources> ().PlaySonarFailure ();
		endImageEffect.color = Game.instance.RedFailColor;
		endImageEffect.gameObject.SetActive (true);
		gameContainer.GetComponent<Fade> ().playGamePanelTween (false);
		if (Game.instance.isMutiPlayer) {
			// A loss credits the scores already made: 2 of 3 rings gives 2/3 and a popup figure of
			// about 66.7.
			Game.instance.currentPlayer.currentTask.maxScore = scoreRings.Length;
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
		popup.scoreNumber = (float)currentMoves / scoreRings.Length * 100;
		popup.UpdateText ();
		popup.onDismissed.AddListener (onDone.Invoke);
	}
}
