/*
 * Runs a tap-timing round in which, while running, each primary mouse press is judged against the
 * slider's hittingSpot flag. A correct tap adds a move, flashes the bar and subtracts
 * speedIncrease from the slider's leg duration. Reaching rangeDifficulty moves wins, and any miss
 * loses. Win and Lose stop the slider, play the result sound when sfx is on and tween the panel.
 * In multiplayer they then record the score and show a popup whose dismissal raises WinEvent or
 * LoseEvent; in single player they report to the single-player script. Reinitialize clears round
 * state, and SetDifficulty re-derives the range and slider speed from the game's mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PowerTapManager : MonoBehaviour
{

	public GameObject Menu;
	public GameObject PrisonersGame;
	public GameObject gameContainer;
	public Button restart;
	public UnityEvent WinEvent;
	public UnityEvent LoseEvent;
	public SliderMovement sliderMoverScript;
	public Button backgroundButton;
	public Text text;

	//difficulty
	public GameObject easyPanel;
	public GameObject medPanle;
	public GameObject hardPanel;
	public float sliderSpeedNormal = 1.5f;
	public float sliderSpeedExpert = 1.8f;
	public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
	/// <summary>
	/// Number of correct taps needed to win; SetDifficulty overwrites it with easyRange,
	/// mediumRange or hardRange, and any other difficulty value keeps the previous number.
	/// </summary>
	public int rangeDifficulty = 5;

	//Sounds
	public AudioSource win;
	public AudioSource lose;
	public AudioSource correctTap;

	/// <summary>
	/// Subtracted from the slider's sliderSpeed on every correct tap; since sliderSpeed is the
	/// duration of each tween leg, this changes the length of legs that start afterwards.
	/// </summary>
	public float speedIncrease;
	public int currentMoves = 0;

	public bool running = false;
	string winText = "SUCCESS";
	string loseText = "FAILURE";

	public SimpleTextPopup resultPopupTemplate;
	public GameObject startButton;
	public GameObject tapObject;
	bool hasWon = false;
	public Image endImageEffect;

	// Difficulties

	public int easyRange = 4;
	public int mediumRange = 6;
	public int hardRange = 8;
	/// <summary>
	/// Guard shared by Win and Lose so only the first result of a round changes scores, sounds and
	/// popups.
	/// </summary>
	private bool isMatchOver;


	void OnEnable()
	{
		SwipeDetector.onUnlock += playTween;
	}
	void OnDisable()
	{
		SwipeDetector.onUnlock -= playTween;
	}
	void playTween()
	{

	}
	void Reinitialize()
	{
		isMatchOver = false;

		running = false;
		hasWon = false;
		currentMoves = 0;

		SetDifficulty();
		tapObject.SetActive(true);
	}
	void SetDifficulty()
	{
		// A negative bonusSkill skips this branch; a bonusSkill matching the player's skill gives
		// EASY unless the wild card is active, e.g. bonusSkill 2 with skill 2 and no card gives
		// EASY and, with defaults, rangeDifficulty 4.
		if (Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0) {
			if (Game.instance.currentPlayer.currentTask.bonusSkill ==
				Game.instance.currentPlayer.skill) {
				if (Game.instance._wildCard._isCardActive) {
					difficulty = MiniGame.Difficulty.HARD;
				} else {
					difficulty = MiniGame.Difficulty.EASY;
				}
			} else {
				difficulty = MiniGame.Difficulty.HARD;
			}
		} else if (Game.instance.isSinglePlayer) {
			difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
		} else {
			// Reached when neither branch above applies, including multiplayer tasks whose
			// bonusSkill is negative.
			difficulty = MiniGame.Difficulty.MEDIUM;
		}

		switch (difficulty) {
		case MiniGame.Difficulty.EASY:
			rangeDifficulty = easyRange;
			break;
		case MiniGame.Difficulty.MEDIUM:
			rangeDifficulty = mediumRange;
			break;
		case MiniGame.Difficulty.HARD:
			rangeDifficulty = hardRange;
			break;
		}

		if (Game.instance._difficultyManager.isExperLevel) {
			sliderMoverScript.sliderSpeed = sliderSpeedExpert;
		} else {
			sliderMoverScript.sliderSpeed = sliderSpeedNormal;
		}

		easyPanel.SetActive(false);
		medPanle.SetActive(false);
		hardPanel.SetActive(false);

		GetComponentInChildren<GeneralAccessibility>().Reroll();
	}
	void Update()
	{
		// Any primary mouse press, wherever it lands, counts as a tap while a round is running.
		if (Input.GetMouseButtonDown(0) && running) {
			OnScreenTap();
		}
	}

	public void StartGame()
	{

		gameContainer.SetActive(true);
		sliderMoverScript.StartNow();
		running = true;
		endImageEffect.gameObject.SetActive(true);
	}

	public void OnScreenTap()
	{
		if (!running) {
			return;
		}
		// hittingSpot is set by SliderMovement's trigger callbacks while the slider overlaps the
		// hit zone.
		if (sliderMoverScript.hittingSpot) {
			currentMoves++;
			sliderMoverScript.ShadeBG();
			SendMessage("Score");
			correctTap.Play();
			// Example: sliderSpeed 1.5 and speedIncrease 0.1 give 1.2 second legs after three
			// correct taps.
			sliderMoverScript.sliderSpeed -= speedIncrease;
			// Equality is enough because currentMoves grows by one per hit and the round stops at
			// the match.
			if (currentMoves == rangeDifficulty) {
				sliderMoverScript.GreenBox.color = sliderMoverScript.greenColor;
				tapObject.SetActive(false);
				running = false;
				if (Game.instance._difficultyManager.isMutated) {
					GetComponentInChildren<SliderHitBoxMutate>().ResetMutation();
				}
				Win();
			}
			else if (Game.instance._difficultyManager.isMutated) {
				GetComponentInChildren<SliderHitBoxMutate>().MutateHitBoxDown();
			}
		} else {
			// A tap outside the zone ends the round at once, whatever the move count.
			tapObject.SetActive(false);
			running = false;
            sliderMoverScript.GreenBox.color = sliderMoverScript.greenColor;

			if (Game.instance._difficultyManager.isMutated) {
				GetComponentInChildren<SliderHitBoxMutate>().ResetMutation();
			}
			Lose();
		}
	}

	SimpleTextPopup getPopup()
	{
		var popup = Object.Instantiate(resultPopupTemplate);
		Game.instance.SendMessage("DisplayPopup", popup.transform);

		return popup;
	}

	string getScoreString()
	{
		// The "00" format pads to two digits, e.g. 7 of 12 points becomes "[07/12] points".
		return "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
	}

	void Win()
    {
        if (isMatchOver)
        {
            return;
        }

        isMatchOver = true;
		endImageEffect.color = Game.instance.GreenWinColor;
		endImageEffect.gameObject.SetActive(true);
		hasWon = true;
		sliderMoverScript.Stop();
		if (Game.instance.GetComponent<AudioResources>().sfx)
		{
			win.Play();
		}
		running = false;

		gameContainer.GetComponent<Fade>().playGamePanelTween(true);

		if (Game.instance.isMutiPlayer)
		{
			// Writes this round's result into the current task before SaveProgress and
			// getScoreString run.
			Game.instance.currentPlayer.currentTask.maxScore = rangeDifficulty;
			Game.instance.currentPlayer.currentTask.score = currentMoves;
			PlayerProgressScore.instance.SaveProgress(true);

			var popup = getPopup();
			popup.text = getScoreString();

			if (Game.instance.currentPlayer.currentTask.GetPoints() == Game.instance.currentPlayer.currentTask.getMaxPoints())
			{
				popup.wellDoneText.text = "SUCCESS";
			}
			else
			{
				popup.wellDoneText.text = winText;
			}
			// The float cast avoids integer division; on a win currentMoves equals
			// rangeDifficulty, giving 100.
			popup.scoreNumber = ((float)currentMoves / rangeDifficulty) * 100;
			popup.UpdateText();
			// WinEvent fires only after the player dismisses the popup.
			popup.onDismissed.AddListener(TriggerWinEvents);
		}
		else if (Game.instance.isSinglePlayer)
		{
			Game.instance.singlePlayerScript.OnGamePlayed();
		}
	}
	void Lose()
	{
        if (this.isMatchOver)
        {
            return;
        }

        isMatchOver = true;
		endImageEffect.color = Game.instance.RedFailColor;
		endImageEffect.gameObject.SetActive(true);
		// isMatchOver already returns early above, so this check only matters if hasWon is set
		// while isMatchOver is still false.
		if (hasWon)
		{
			return;
		}
		hasWon = true;
		Debug.Log("LOST");
		sliderMoverScript.Stop();
		if (Game.instance.GetComponent<AudioResources>().sfx)
		{
			lose.Play();
		}
		running = false;

		gameContainer.GetComponent<Fade>().playGamePanelTween(false);

		if (Game.instance.isMutiPlayer)
		{
			Game.instance.currentPlayer.currentTask.maxScore = rangeDifficulty;
			Game.instance.currentPlayer.currentTask.score = currentMoves;
			PlayerProgressScore.instance.SaveProgress(false);
			var popup = getPopup();
			popup.text = getScoreString();
			popup.wellDoneText.text = loseText;
			// E.g. losing after 3 of 6 taps gives 50.
			popup.scoreNumber = ((float)currentMoves / rangeDifficulty) * 100;
			popup.UpdateText();
			popup.onDismissed.AddListener(TriggerLoseEvents);
		}
		else if (Game.instance.isSinglePlayer)
		{
			Game.instance.singlePlayerScript.OnGameLost(loseText);
		}
	}

	/// <summary>
	/// Parameterless adapters passed to the popup's onDismissed.
	/// </summary>
	void TriggerWinEvents()
	{
		WinEvent.Invoke();
	}

	void TriggerLoseEvents()
	{
		LoseEvent.Invoke();
	}
}
