/*
 * Runs a timed tap-the-numbers minigame. StartGame picks a difficulty, sizes the round from
 * normalMoves or expertMoves, spawns one ClickableNumber per value on free PositionGroup slots,
 * and starts a countdown. OnClickNumber receives each tapped value and checks it against the
 * active rule (ascending, descending, only odd or only even) using lastNumberClicked and the
 * clickedNumbers list. Win and Lose share the isMatchOver guard, so only the first ending counts;
 * both stop the timer, tint endImageEffect, fade the panel and report to the multiplayer task or
 * the single player script. Reinitialize has to run between rounds so the slots are free again and
 * the old numbers are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;

public class NumbersGame : MonoBehaviour
{
	public GameObject gameContainer;

	public int minNumber;
	/// <summary>
	/// Exclusive upper bound of each raw draw, since Random.Range with ints never returns it; the
	/// parity step in getMeNumbers may still add one afterwards.
	/// </summary>
	public int maxNumber = 100;

	public int numberOfNumbers = 5;

	/// <summary>
	/// Round sizes indexed 0, 1 and 2 for EASY, MEDIUM and HARD, so each array needs at least three
	/// entries.
	/// </summary>
	public int[] normalMoves;
	public int[] expertMoves;

	public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;

	public float timeLimit = 7f;
	public ClickableNumber numberTemplate;
	public Transform numberContainer;
	public SimpleTextPopup textPopupTemplate;
	public GameObject startButton;
	public GameObject countdownMarker;
	public AudioClip[] soundClips;
	public AudioSource sourceSound;
	float minSpacing = 46f;

	List<int> numbers;
	int clickedNumbersCount = 0;
	bool running;
	private static UnityEngine.Random rng = new UnityEngine.Random();

	/// <summary>
	/// Seeded in SetupGame just outside the drawn values, so the first tap always passes the order
	/// test.
	/// </summary>
	private int lastNumberClicked = -1;
	/// <summary>
	/// Largest value drawn by the plain branch of getMeNumbers; SetupGame uses it to seed
	/// lastNumberClicked for descending play.
	/// </summary>
	private int maxNumberAvailabe = 1;

	/// <summary>
	/// With none of these set, numbers must be tapped in ascending order; isDecending is tested
	/// first in OnClickNumber.
	/// </summary>
	public bool isDecending = false;
	public bool isOdd = false;
	public bool isEven = false;

	string winMessage = "SUCCESS";
	string loseMessage = "WRONG CHOICE";
	/// <summary>
	/// Values already tapped; the order check in OnClickNumber skips them.
	/// </summary>
	private List<int> clickedNumbers;
	private bool isFliped;
	/// <summary>
	/// Set by whichever of Win or Lose runs first, so the other returns at once.
	/// </summary>
	private bool isMatchOver;
	public AudioSource winSound;

	public UnityEvent onWinEvent = new UnityEvent();
	public UnityEvent onLoseEvent = new UnityEvent();
	/// <summary>
	/// There must be at least as many slots as numbers spawned (numberOfNumbers, plus two in odd or
	/// even mode), or getUniquePosition never finds a free one.
	/// </summary>
	public PositionGroup[] _positionHolders;
	public Image endImageEffect;
	public List<ClickableNumber> addedNumbers;
	void OnEnable()
	{
		SwipeDetector.onUnlock += new SwipeDetector.UnlockAtion(playTween);
	}
	void OnDisable()
	{
		SwipeDetector.onUnlock -= new SwipeDetector.UnlockAtion(playTween);
	}

	void playTween()
	{
	}

	public void StartGame()
	{
		endImageEffect.gameObject.SetActive(true);
		gameContainer.SetActive(true);
		// Multiplayer with a bonus skill: a matching skill gives EASY, or HARD if the wild card is
		// active, and a non-matching skill gives HARD. Single player asks the difficulty manager;
		// anything else is MEDIUM.
		if(Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0){
			if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill) {
				if(Game.instance._wildCard._isCardActive){
					difficulty = MiniGame.Difficulty.HARD;
				}else{
					difficulty = MiniGame.Difficulty.EASY;
				}
			} else {
				this.difficulty = MiniGame.Difficulty.HARD;
			}
		}else if(Game.instance.isSinglePlayer){
			this.difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
		}else{
			this.difficulty = MiniGame.Difficulty.MEDIUM;
		}
			switch (this.difficulty)
			{
				case MiniGame.Difficulty.EASY:
					if (Game.instance._difficultyManager.isExperLevel) {
						numberOfNumbers = expertMoves[0];
					} else {
						numberOfNumbers = normalMoves[0];
					}
					break;
				case MiniGame.Difficulty.MEDIUM:
					if (Game.instance._difficultyManager.isExperLevel) {
						numberOfNumbers = expertMoves[1];
					} else {
						numberOfNumbers = normalMoves[1];
					}
					break;
				case MiniGame.Difficulty.HARD:
					if (Game.instance._difficultyManager.isExperLevel) {
						numberOfNumbers = expertMoves[2];
					} else {
						numberOfNumbers = normalMoves[2];
					}
					break;
			}
		SetupGame();
		// Started by name, because Win and Lose stop it with StopCoroutine("Countdown").
		StartCoroutine("Countdown");
		running = true;
	}
	/// <summary>
	/// Frees every slot, clears the flip and match flags, destroys the previous round's numbers and
	/// refills the timer marker to 1.
	/// </summary>
	void Reinitialize(){
		for (int i = 0; i < _positionHolders.Length; i++) {
			_positionHolders [i].isAvailable = true;
		}
		isFliped = false;
		isMatchOver = false;
		if (numberContainer != null) {
			// Destroy takes effect at the end of the frame, so removing children while iterating
			// the Transform does not disturb the loop.
			foreach (Transform child in numberContainer) {
				Destroy (child.gameObject);
			}
		}
		loseMessage = "WRONG CHOICE";
		countdownMarker.SendMessage("UpdateTime",1);
	}

	/// <summary>
	/// Sends the remaining fraction to the marker each frame; with timeLimit 7, after 3.5 s it
	/// sends 0.5. On reaching zero the round is lost with "TIME'S UP".
	/// </summary>
	IEnumerator Countdown()
	{
		float timeToGo = timeLimit;
		while (timeToGo > 0)
		{
			yield return null;
			timeToGo -= Time.deltaTime;
			countdownMarker.SendMessage("UpdateTime", timeToGo / timeLimit);
		}
		loseMessage = "TIME'S UP";
		Lose ();
	}

	void SetupGame()
	{
		// Without a container, numbers are parented to this object.
		if (numberContainer == null)
		{
			numberContainer = transform;
		}
		// Must run before lastNumberClicked is seeded, because descending play needs the
		// maxNumberAvailabe it computes.
		getMeNumbers ();

		if (isDecending == true) {
			
			lastNumberClicked = maxNumberAvailabe + 1;
		} else {
			lastNumberClicked = minNumber - 1;
		}
		clickedNumbersCount = 0;
		clickedNumbers = new List<int> ();
	}

	void getMeNumbers(){
		numbers = new List<int>();
		addedNumbers = new List<ClickableNumber>();
		int _noOfLoop;
		int _specialNumberHolder = 2;
		// Odd and even modes spawn two extra numbers of the wrong parity as distractors.
		if (isOdd || isEven) {
			_noOfLoop = numberOfNumbers + 2;
		} else {
			_noOfLoop = numberOfNumbers ;
		}
		// Two distinct indices in 0.._noOfLoop-1 mark where the distractors go.
		int[] _specialNumberIndex = getUniqueRandom (2, _noOfLoop);

		for (int i = 0; i < _noOfLoop; i++) {
			int num = 0;
			if (isOdd) {
				// Counts down the distractors still to place; once it reaches zero, every
				// remaining number gets the target parity.
				if (_specialNumberHolder > 0) {
					if (_specialNumberIndex [0] == i || _specialNumberIndex [1] == i) {
						do {
							num = UnityEngine.Random.Range (minNumber, maxNumber);
						} while (numbers.Contains (num));
						// Parity is forced by adding one: in odd mode a distractor draw of 43
						// becomes 44, and a normal draw of 42 becomes 43.
						if (isOddNumber (num)) {
							num += 1;
						}
						numbers.Add (num);
						_specialNumberHolder--;
					} else {
						do {
							num = UnityEngine.Random.Range (minNumber, maxNumber);
						} while (numbers.Contains (num));
						if (!isOddNumber (num)) {
							num += 1;
						}
						numbers.Add (num);
					}
				} else {
					do {
						num = UnityEngine.Random.Range (minNumber, maxNumber);
					} while (numbers.Contains (num));
					if (!isOddNumber (num)) {
						num += 1;
					}
					numbers.Add (num);
				}
			} else if (isEven) {
				if (_specialNumberHolder > 0) {
					if (_specialNumberIndex [0] == i || _specialNumberIndex [1] == i) {
						do {
							num = UnityEngine.Random.Range (minNumber, maxNumber);
						} while (numbers.Contains (num));

						if (!isOddNumber (num)) {
							num += 1;
						}
						numbers.Add (num);
						_specialNumberHolder--;
					} else {
						do {
							num = UnityEngine.Random.Range (minNumber, maxNumber);
						} while (numbers.Contains (num));

						if (isOddNumber (num)) {
							num += 1;
						}
						numbers.Add (num);
					}
				} else {
					do {
						num = UnityEngine.Random.Range (minNumber, maxNumber);
					} while (numbers.Contains (num));
					if (isOddNumber (num)) {
						num += 1;
					}
					numbers.Add (num);
				}
			} else {
				do {
					num = UnityEngine.Random.Range (minNumber, maxNumber);
				} while (numbers.Contains (num));
				// Only the plain branch tracks the maximum; odd and even values never raise it.
				if (num > maxNumberAvailabe) {
					maxNumberAvailabe = num;
				}
				numbers.Add (num);

			}
			// Each spawned number gets a back reference to this game, its value through
			// SendMessage, and a free slot's local position. Passing false to SetParent keeps the
			// local layout instead of the world position.
			ClickableNumber newNumber = Instantiate(numberTemplate);
			newNumber.game = this;
			newNumber.SendMessage("SetNumber", num);
			newNumber.GetComponent<RectTransform>().SetParent(numberContainer, false);
			newNumber.GetComponent<RectTransform>().localPosition = getUniquePosition().localPosition;
			addedNumbers.Add (newNumber);
		}

		// ShuffleList empties the list it is given, so only the returned list is kept.
		addedNumbers =  this.ShuffleList(addedNumbers);
	}

	/// <summary>
	/// Returns a random free holder and marks it used. Range(0, Length) with ints excludes Length,
	/// so every holder can be chosen.
	/// </summary>
	RectTransform getUniquePosition(){
		PositionGroup _tempHolder = _positionHolders [UnityEngine.Random.Range (0, _positionHolders.Length)];
		if (!_tempHolder.isAvailable) {
			// Retries random picks until a free slot appears, so it depends on Reinitialize having
			// freed the slots from the previous round.
			while (!_tempHolder.isAvailable) {
				_tempHolder = _positionHolders [UnityEngine.Random.Range (0, _positionHolders.Length)];
			}
		}
		
		return _tempHolder.getPosition(); 
	}

	/// <summary>
	/// Scatters the numbers at random inside limits and keeps each one at least minSpacing away
	/// from those already placed.
	/// </summary>
	void RerollPositions(List<ClickableNumber> addedNumbers, Rect limits) {
		bool overlap = false;
		List<ClickableNumber> rerolledList = new List<ClickableNumber>();
		do {
			for (int i = 0; i < addedNumbers.Count; i++) {
				overlap = false;
				// Insets are 120 horizontally and 130 vertically from each edge; a width of 800
				// gives x between -280 and 280.
				addedNumbers[i].transform.localPosition = new Vector2(Random.Range(-limits.width / 2 + 90 + 30, limits.width / 2 - 90 - 30), Random.Range(-limits.height / 2 + 90 + 40, limits.height / 2 - 90 - 40));
				foreach (ClickableNumber placed in rerolledList) {
					float _distance = Vector2.Distance(addedNumbers[i].transform.localPosition, placed.transform.localPosition);
					if (_distance < minSpacing) {
						Debug.Log ("OVERLAP");
						overlap = true;
						break;
					}
				}
				if (overlap) {
					// Stepping back retries the same number with a new random position until it
					// fits.
					i--;
				} else {
					rerolledList.Add(addedNumbers[i]);
				}
			}
		} while (overlap);
		addedNumbers = rerolledList;
	}
		
	/// <summary>
	/// Mirrors the number's text by rotating it 180 degrees around Y over half a second.
	/// </summary>
	void applyMutation(ClickableNumber number){
		LeanTween.rotateY(number.GetComponentInChildren<Text>().gameObject,180f, 0.5f).setEase(LeanTweenType.easeInOutExpo);
	}
	void unApplyMutation(ClickableNumber number){
		LeanTween.rotateY(number.GetComponentInChildren<Text>().gameObject,0f, 0.5f).setEase(LeanTweenType.easeInOutExpo);
	}

	void setFlip(){
		isFliped = !isFliped;
	}
	void OnClickNumber(int number)
	{
		if(!running){
			return;
		}
		// Only the descending and plain ascending branches inside can end the round. An unclicked
		// number beyond the tapped one in the play direction means a number was skipped, so the
		// tap loses.
		if(isDecending || !isOdd || !isEven){
			foreach(int num in this.numbers){
				if(clickedNumbers.Contains(num)){
					continue;
				}
				if (isDecending) {
					if (num > number) {
						Lose ();
						return;
					}
				} else if (!isDecending && !isOdd && !isEven) {
					Debug.Log ("accending Game");
					if (num < number) {
						Lose ();
						return;
					}
				}
			}
		}
		if (isDecending) {
			// A descending tap must be lower than the previous one; for example, after 80 a tap of
			// 65 passes.
			if (number < lastNumberClicked) {
				sourceSound.clip = soundClips[clickedNumbersCount % (soundClips.Length -1)];
				if (Game.instance.GetComponent<AudioResources>().sfx)
				{
					sourceSound.Play();
				}
                 
				clickedNumbersCount++;
                
				// Every spawned value must be tapped to win.
				if (clickedNumbersCount == numbers.Count)
				{
					Win();
				}
			} else {
				Lose ();
			}
			// Updated even after a losing tap; Lose has already ended the round by then.
			lastNumberClicked = number;
			clickedNumbers.Add (number);
		} else if (isOdd || isEven) {
			if (isOdd) {
				if (!isOddNumber (number)) {
					Lose ();
					return;
				}
			} else if (isEven) {
				if (isOddNumber (number)) {
					Lose ();
					return;
				}
			}
			// Odd and even modes have no order, so any tap of the right parity counts.
			sourceSound.clip = soundClips[clickedNumbersCount % (soundClips.Length -1)];
			if (Game.instance.GetComponent<AudioResources>().sfx)
			{
				sourceSound.Play();
			}
			clickedNumbersCount++;
			// Compared with numberOfNumbers rather than numbers.Count, so the two distractors
			// never need to be tapped.
			if (clickedNumbersCount == numberOfNumbers)
			{
				Win();
			}
			clickedNumbers.Add(number);
		}else{
			if (number > lastNumberClicked)
			{
				sourceSound.clip = soundClips[clickedNumbersCount % (soundClips.Length -1)];
				if (Game.instance.GetComponent<AudioResources>().sfx)
				{
					sourceSound.Play();
				}
                 
				clickedNumbersCount++;
                
				if (clickedNumbersCount == numbers.Count)
				{
					Win();
				}
			}
			else
			{
				Lose();
			}
			lastNumberClicked = number;
			clickedNumbers.Add (number);
		}

		// When mutation is on, every remaining number flips between mirrored and normal after each
		// tap, whatever the outcome.
		if (Game.instance._difficultyManager.isMutated) {
			foreach (ClickableNumber num in addedNumbers) {
				// Unity's null check also catches numbers that have already been destroyed.
				if (num != null) {
					if (!isFliped) {
						applyMutation (num);
					} else {
						unApplyMutation (num);
					}
				}
			}
		}
		setFlip ();
	}
	
	/// <summary>
	/// Keeps a removed number out of later flip passes over addedNumbers.
	/// </summary>
	public void RemoveFromAdded(GameObject clickedObject){
		addedNumbers.Remove (clickedObject.GetComponent<ClickableNumber> ());
	}

	bool isOddNumber(int n){
		if ( n % 2 == 0) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Records the task score, saves progress and shows a points popup whose dismissal fires
	/// onWinEvent; single player is notified instead.
	/// </summary>
	void Win()
	{
		if (isMatchOver) {
			return;
		}
		isMatchOver = true;
		if (Game.instance.GetComponent<AudioResources>().sfx)
		{
			winSound.Play();
		}
		running = false;
		endImageEffect.color = Game.instance.GreenWinColor;
		endImageEffect.gameObject.SetActive(true);
		StopCoroutine("Countdown");
		gameContainer.GetComponent<Fade> ().playGamePanelTween (true);
		if(Game.instance.isMutiPlayer){
			Game.instance.currentPlayer.currentTask.maxScore = numberOfNumbers;
			Game.instance.currentPlayer.currentTask.score = clickedNumbersCount;
			Debug.Log ("Win-Number Game");
			PlayerProgressScore.instance.SaveProgress (true);
			SimpleTextPopup popup = Instantiate(textPopupTemplate);
			// The "00" format pads the points to two digits, for example "[07/10] points".
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
			if (Game.instance.currentPlayer.currentTask.GetPoints () == Game.instance.currentPlayer.currentTask.getMaxPoints ()) {
				popup.wellDoneText.text = "SUCCESS";
			} else {
				popup.wellDoneText.text = winMessage;
			}
			// Percentage of the target reached; for example, 3 of 5 gives 60.
			popup.scoreNumber = ((float)clickedNumbersCount / numberOfNumbers) * 100;
			popup.UpdateText ();
			popup.onDismissed.AddListener(() => {
				onWinEvent.Invoke();
			});
			Game.instance.SendMessage("DisplayPopup", popup.transform);
		}else if(Game.instance.isSinglePlayer){
			Game.instance.singlePlayerScript.OnGamePlayed ();
		}
		StopAllCoroutines();

	}
	void Lose()
	{
		if (isMatchOver) {
			return;
		}
		isMatchOver = true;
		// Turns any mirrored numbers back so the final board is readable.
		if (Game.instance._difficultyManager.isMutated) {
			foreach (ClickableNumber num in addedNumbers) {
				if (num != null) {
					unApplyMutation (num);
				}
			}
		}

		endImageEffect.color = Game.instance.RedFailColor;
		endImageEffect.gameObject.SetActive(true);
		running = false;

		gameContainer.GetComponent<Fade> ().playGamePanelTween (false);
		StopCoroutine("Countdown");
		if(Game.instance.isMutiPlayer){
			
			Game.instance.currentPlayer.currentTask.maxScore = numberOfNumbers;
			Game.instance.currentPlayer.currentTask.score = clickedNumbersCount;
			Debug.Log ("Lose-Number Game");
			PlayerProgressScore.instance.SaveProgress (false);
			SimpleTextPopup popup = Instantiate(textPopupTemplate);
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
			popup.wellDoneText.text = loseMessage;
			popup.scoreNumber = ((float)clickedNumbersCount / numberOfNumbers) * 100;
			popup.UpdateText ();
			popup.onDismissed.AddListener(() => {
				onLoseEvent.Invoke();
			});
			Game.instance.SendMessage("DisplayPopup", popup.transform);
		}else if(Game.instance.isSinglePlayer){
			Game.instance.singlePlayerScript.OnGameLost (loseMessage);
		}
		StopAllCoroutines();

	}

	/// <summary>
	/// Moves elements one at a time from a random index into a new list. The input is emptied, and
	/// it must not be empty, because the first element is logged.
	/// </summary>
	List<E> ShuffleList<E>(List<E> inputList)
	{
		List<E> randomList = new List<E>();

		System.Random r = new System.Random();
		int randomIndex = 0;
		while (inputList.Count > 0)
		{
			randomIndex = r.Next(0, inputList.Count); //Choose a random object in the list
			randomList.Add(inputList[randomIndex]); ///add it to the new, random list
			inputList.RemoveAt(randomIndex); //remove to avoid duplicates
		}
		Debug.Log ("Shuffle");
		Debug.Log (randomList [0]);
		return randomList; //return the new random list
	}

	/// <summary>
	/// Returns limit distinct values in 0..difficulty-1 and needs difficulty &gt;= limit, or the
	/// retry loop never ends. Seen values sit in a dash-delimited string; after 3 it holds "-3-",
	/// and the delimiters stop 1 from matching inside "-13-".
	/// </summary>
	int[] getUniqueRandom (int limit, int difficulty) {
		int[] _uniquesNumber = new int[limit];
		string _storedUniqueNumber = "-";
		for (int i = 0; i < limit; i++) {
			int _randomNumber = UnityEngine.Random.Range (0, difficulty);
			while (_storedUniqueNumber.Contains("-" +_randomNumber.ToString() + "-")) {
				_randomNumber = UnityEngine.Random.Range (0, difficulty);
			}
			_storedUniqueNumber = _storedUniqueNumber + _randomNumber.ToString() + "-";
			_uniquesNumber [i] = _randomNumber;
		}
		return _uniquesNumber;
	}



	void Update()
	{

	}

}
