using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Player chooser.
/// Can be used to see who answer first, choose an eliminated player, or to set the last player at
/// the given round's start, and also to debug.
/// </summary>
public class PlayerChooser: MonoBehaviour{
	public Transform playerChoicesContainer;//transform to set the new choice as a child of
	public Transform cancelButtonTransform;
	public PlayerChoice playerChoiceTemplate;

	public bool cancelable;//if we should show the cancel button
	public bool isAlienChoose=false;

	[Header("Runtime info")]
	public GameObject caller;//who called the chooser - and will receive the result

	private bool cancelWasHit=true;//even if the player closed by tapping on the background, it counts as cancel

    public GameObject eliminationGlow, EliminationText, choosePlayerText;
    public AudioSource EliminationAppearSound;
    public Color eliminateColor, eliminateColorDark;
    public Image[] elimanateColoringSprites;


    public CharacterEvent onPlayerChosen=new CharacterEvent();
    public Text cancelButton;
    public Image bg;
	/// <summary>
	/// One choice per character is built from the template; aliens are left out in an alien choose.
	/// </summary>
	public void Start(){
		foreach(Character character in Game.instance.characters){
			if(isAlienChoose && character.isAlien){
				continue;
			}
			var newChoice=Instantiate(playerChoiceTemplate);
			newChoice.onPlayerChosen.AddListener(ChosenCharacter);
			newChoice.transform.SetParent(playerChoicesContainer,false);
			newChoice.SendMessage("SetPlayer",character);
		}

		if(cancelable){
			cancelButtonTransform.gameObject.SetActive(true);
				// The appear sound obeys the sfx setting.
				if(Game.instance.GetComponent<AudioResources>().sfx)
                    EliminationAppearSound.Play();
			
		}else{
			cancelButtonTransform.gameObject.SetActive(false);
		}
	}
    void setTimeForElimination()
    {
    }
	public void ChosenCharacter(Character character){
		if(cancelable)
        setTimeForElimination();
		
		onPlayerChosen.Invoke(character);

		if(caller!=null){
			caller.SendMessage("OnPlayerChosen",character);
		}else{
			Debug.LogWarning("PlayerChooser - Choosing player without receiving the result");
		}

		// Cleared before Close so a real choice does not stop the elimination audio as a cancel
		// would.
		cancelWasHit=false;
		Close();
	}

	/// <summary>
	/// Every character with this skill is sent, and with none the chooser just closes; with no
	/// caller nothing is chosen.
	/// </summary>
	public void ChosenSkill(int skill){
		if(caller!=null){

			foreach(Character character in Game.instance.characters){
				if(character.skill==skill){
					ChosenCharacter(character);
				}
			}
		}
		// ChosenCharacter has already called Destroy; calling it again on the same object is
		// harmless.
		Destroy(gameObject);
	}

	public void Cancel(){
		Close();
	}

	public void Close(){

		// Only a cancel (button or background) stops the elimination sound.
		if(cancelWasHit){
            Game.instance.GetComponent<AudioResources>().StopElimination();
		}
        
	
	
        Destroy(gameObject);
		
	}


}
