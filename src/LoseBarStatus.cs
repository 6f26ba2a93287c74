/*
 * Fills the per-player bars and marks eliminated players on the round-result screen, reading
 * counts from PlayerProgressScore and names and alive state from Game. All arrays are indexed by
 * player slot. Slots from numberOfPlayers up to maxPlayers are hidden. putCrossOnKilled then runs
 * the eliminate button and hides it. ShowName and onMouseUp work as a pair to show a player's name
 * while it is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseBarStatus : MonoBehaviour {

    public Image[] scoreBar;
    public Image[] currentScoreBar; 
    private float fillPercent=0;
    private float fillPercentCurrentScore=0;
    public int maxFailTurns=3;
    public GameObject[] Characters;
    public Sprite[] sprites;
    private Color currentColor;
    public int maxPlayers=6;
    public Text[] PlayerName;
    private int indexName;
    public EliminateButton _eliminateButton;
    
	void Awake() {
	}
	
	
	
	public void fillBars(){
		for (int i = 0; i < Game.instance.numberOfPlayers; i++){
			// The fail fraction is wrong attempts over maxFailTurns, e.g. 2 of 3 gives about 0.67;
			// the float cast avoids integer division.
			fillPercent = (float)PlayerProgressScore.instance.wrongAttempts[i] / maxFailTurns;
            scoreBar[i].GetComponent<ScoreBarFiller>().setBarsAnimation(fillPercent);
			
			// Both arrays hold floats, so 30 of 120 gives 0.25; a maxScore of 0 gives infinity or
			// NaN rather than an exception.
			fillPercentCurrentScore = PlayerProgressScore.instance.currentScore[i]/PlayerProgressScore.instance.maxScore[i];
			currentScoreBar[i].GetComponent<ScoreBarFiller>().setBarsAnimation(fillPercentCurrentScore);
			
			PlayerName[i].text = Game.instance.characters[i].playerName;
        }

		for (int i = Game.instance.numberOfPlayers; i < maxPlayers; i++){
			
			// Hides each unused bar's parent object, not just the image.
			scoreBar[i].transform.parent.gameObject.SetActive(false);
			currentScoreBar[i].transform.parent.gameObject.SetActive(false);
		}
		
		
	}

	public void putCrossOnKilled(){
		for (int i = 0; i < Game.instance.numberOfPlayers; i++){
			if (Game.instance.characters[i].isAlive == false)
			{
				Characters[i].GetComponent<PlayerIconRoundResult>().cross.SetActive(true);
				if ( Game.instance.hasImprovePerformanceEnabled == 0){
					// Freezes the dead player's portrait video by setting its speed to 0, but only
					// when hasImprovePerformanceEnabled is 0.
					Characters[i].GetComponent<PlayerIconRoundResult>().cross.transform.parent.GetComponent<UnityEngine.Video.VideoPlayer>().playbackSpeed = 0;
				}
			}else
			{
				Characters[i].GetComponent<PlayerIconRoundResult>().cross.SetActive(false);
			}
		}
		_eliminateButton.Eliminate();
		_eliminateButton.gameObject.SetActive(false);
	}
	
	public void ShowName(int index)
	{
		indexName = index;
		PlayerName[index].gameObject.SetActive(true);
	}
	public void onMouseUp()
	{
		  // Hides the name that ShowName showed last; before any ShowName call, indexName is 0.
		  PlayerName[indexName].gameObject.SetActive(false);
	}
	
}
