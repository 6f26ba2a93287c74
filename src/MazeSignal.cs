/*
 * Optional timed hazard on one maze cell. Only under a mutated difficulty, Start keeps it on a
 * random subset of cells up to mineCount, never start or target; it then alternates green and red
 * every timeBetweenSwitch seconds, and entering it while red during drawing ends the round as
 * FAILURE.
 */
using UnityEngine;
using UnityEngine.UI;
public class MazeSignal : MonoBehaviour {
	public Color green,red;
	public MazeCell _cell;
	private MazeGame _game;
	public bool isGreen=true;
	void Start()
	{

		_game =  GameObject.Find ("MazePanelParent").GetComponent<MazeGame>();
		if (Game.instance._difficultyManager.isMutated) {
			// Random.Range on ints excludes 100, so 76 to 99 pass: a 24% chance per eligible cell.
			if ((Random.Range (0, 100) > 75) && 
				(_game.mineCount > _game.currentCount) &&
				(_cell.state != MazeCell.State.STARTING &&
				 _cell.state != MazeCell.State.TARGET)) {
					_game.currentCount++;
					setGreen ();
			} else {
					gameObject.SetActive (false);
			}
		}else{
			gameObject.SetActive(false);
		}
		
	}
	void setRed(){
		// A cell that is the start or already traversed stays green instead of turning red.
		if(_cell.state==MazeCell.State.STARTING || _cell.state==MazeCell.State.TRAVERSED){
				isGreen = true;
				gameObject.GetComponent<Image>().color = green;
				this.transform.GetChild(0).gameObject.SetActive(false);
			}else {
				isGreen = false;
				gameObject.GetComponent<Image>().color = red;
				this.transform.GetChild(0).gameObject.SetActive(true);
			}
			Invoke("setGreen",timeBetweenSwitch);
	}
	void setGreen(){
		if(_cell.state==MazeCell.State.STARTING || _cell.state==MazeCell.State.TRAVERSED){
				isGreen = true;
				gameObject.GetComponent<Image>().color = green;
			}else {
				isGreen = true;
				gameObject.GetComponent<Image>().color = green;
			}
			this.transform.GetChild(0).gameObject.SetActive(false);
			Invoke("setRed",timeBetweenSwitch);
	}
	public float timeBetweenSwitch=1;
	public void onPointerEnter () {
		if(_game!=null){
			if(!isGreen){
				if(_game._board.isDrawing){
					_game.loseString="FAILURE";
					_game.setLose();
				}
			}

		}
	}
}
