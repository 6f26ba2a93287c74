/*
 * Drives one task button in a scenario. TriggerCharacterSelection spawns a chooser from the
 * template, points its caller at this object and passes it to Game's DisplayPopup. OnPlayerChosen
 * puts the chosen character on this task and fills the scenario's other tasks, in list order, with
 * the remaining playing characters. It then refreshes the button and sends OnTaskAssigned to Game.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Image))]
public class TaskIndicator : MonoBehaviour {
    
    [Header("Visual Information")]
	public Sprite inactiveSprite;
	public AudioSource tapSound;
    public GameObject choosePlayerText;
    public Image _icon;
    public Image buttonImage;
    public Text _Title;
    public GameObject iconSpecialist;
    public GameObject textChoose;
    [Header("UI References")]
    public Transform playerChooserTemplate;
    [Header("Runtime Information")]
	public Task referencedTask;
	private void UpdateTasks() {
        Sprite sprite = inactiveSprite ;
       
        // With a player assigned, the icon uses the specialist portrait indexed by that player's
        // skill; otherwise it uses inactiveSprite.
        if (referencedTask.assignedPlayer){
        sprite=Game.instance.transform.GetComponent<PortraitResources>().speclistPortraits[referencedTask.assignedPlayer.skill];}
        else{
        }
        
        _icon.sprite =sprite;
        
        
        buttonImage.sprite=inactiveSprite;
        if(referencedTask.assignedPlayer != null)
        {
            _Title.text=Game.instance.skillNames[referencedTask.assignedPlayer.skill];
        
            // Disabling and then enabling reruns OnEnable on the title and icon objects.
            _Title.gameObject.SetActive(false);
            _Title.gameObject.SetActive(true);
        }
        _icon.gameObject.SetActive(false);
        _icon.gameObject.SetActive(true);
        
        
        iconSpecialist.gameObject.SetActive(false);
        textChoose.gameObject.SetActive(false);
        
    }
    
    public void TriggerCharacterSelection(){
    
        Transform characterChooser=Instantiate(playerChooserTemplate);
            
            characterChooser.GetComponent<PlayerChooser>().caller=gameObject;
            characterChooser.GetComponent<PlayerChooser>().choosePlayerText.SetActive(true);
        
        
        		Game.instance.SendMessage("DisplayPopup", characterChooser);
    }
    

    private void OnPlayerChosen(Character assignedPlayer) {
        Game.instance.isSomeoneEliminated=false;
        // nextCharacterIndex persists across tasks, so each character is handed out at most once.
        int nextCharacterIndex=0;
		if(Game.instance.transform.GetComponent<AudioResources>().sfx){
		tapSound.Play();
		}
        foreach (Task currTask in Game.instance.currentScenario.taskInstances) {
		
            if (currTask == referencedTask) {
                currTask.assignedPlayer = assignedPlayer;
                assignedPlayer.currentTask = currTask;
            }
		    else
            {
                Character toBeAssigned=null;
                bool iamOutOfPlayers=false;
                // Example: characters A (not playing), B (chosen) and C, with tasks T1 (this one),
                // T2 and T3. T1 gets B. T2 scans A and B, skips both and gets C. For T3 the index
                // is already 3, so the foreach ends and T3 is left unchanged.
                do { if(nextCharacterIndex>=Game.instance.characters.Count){
				iamOutOfPlayers=true;
				break;
				}
                    toBeAssigned = Game.instance.characters[nextCharacterIndex];
                    nextCharacterIndex += 1;
                } while (!(toBeAssigned.isPlaying() && toBeAssigned != assignedPlayer));
            if(iamOutOfPlayers){
			    break;
			}
                if (toBeAssigned != null)
                {
                    currTask.assignedPlayer = toBeAssigned;
                    toBeAssigned.currentTask = currTask;
                }
            }
		
		}
		
       
        UpdateTasks();
        
        Game.instance.SendMessage("OnTaskAssigned");
    }
}
