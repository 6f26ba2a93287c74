/*
 * Builds a grid of maze cells and lets the player trace a path through it with the pointer.
 * SetupMaze generates the maze, creates one cell per entry, marks start and target, and starts
 * TraceFinger, which each frame extends the path into an adjacent cell only where walls allow;
 * letting go resets the path, and reaching the target fires onReachTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MazeCellBoard : MonoBehaviour {
	public Maze maze;
	public Transform cellContainer;
	public MazeCell cellTemplate;
	public AudioSource goalReachSound;
	private int count;
	private MazeCell[,] mazeCells;
	public SwipeEffect lineDrawer;
	/// <summary>
	/// Raised when the trace reaches the target; TraceFinger breaks right after, so it fires once
	/// per SetupMaze.
	/// </summary>
	public UnityEvent onReachTarget = new UnityEvent();
	bool isFirstTime=true;
	private bool canCheckState=false;
	public bool isDrawing;
	public bool triggerGenerate;
	void OnEnable(){
		if(maze==null){
			maze=GetComponent<Maze>();
		}
		if(cellContainer==null){
			cellContainer=transform;
		}
	}
	/// <summary>
	/// Destroys current cells and sets difficulty: multiplayer with a bonus skill gives EASY when
	/// it matches the player's skill (HARD if the wild card is active) and HARD otherwise; single
	/// player asks the difficulty manager; every other case, including a negative bonusSkill, gets
	/// MEDIUM.
	/// </summary>
	public void Reinitialize(){
		foreach (Transform child in cellContainer) {
			Destroy(child.gameObject);
		}
		isDrawing = false;
		if(Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0){
			if(Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill){
				if (Game.instance._wildCard._isCardActive){
					maze.difficulty=MiniGame.Difficulty.HARD;
				} else {
					maze.difficulty=MiniGame.Difficulty.EASY;
				}
			}else{
				maze.difficulty=MiniGame.Difficulty.HARD;
			}
		}else if(Game.instance.isSinglePlayer){
			maze.difficulty= Game.instance._difficultyManager.Get_MG_Difficulty();
		}else{
			maze.difficulty=MiniGame.Difficulty.MEDIUM;
		}
	}
	public void SetupMaze(){
		maze.GenerateMaze();
		isFirstTime=true;
		foreach (Transform child in cellContainer) {
         	Destroy(child.gameObject);
     	}
		// The array is indexed [x, y] by the loops, while each cell reads maze.maze[y,x] and
		// stores the two indices swapped in its own x and y, which TraceFinger and CheckPrevious
		// compare.
		mazeCells=new MazeCell[maze.width,maze.height];
		for (int x = 0; x < maze.width; x++) {
			for (int y=0; y<maze.height; y++) {
				MazeCell cell=Instantiate(cellTemplate);
				cell.val=maze.maze[y,x];
				cell.ApplyValue();
				cell.ApplyColor();
				cell.x=y;
				cell.y=x;
				cell.transform.SetParent(cellContainer,false);
				mazeCells[x,y]=cell;
			}
		}
		// The target is the centre cell, e.g. a 7x7 maze gives index [3,3]; the start is the
		// corner [0,0].
		mazeCells[maze.width/2,maze.height/2].state=MazeCell.State.TARGET;
		mazeCells[maze.width/2,maze.height/2].ApplyColor();
		mazeCells[0,0].state=MazeCell.State.STARTING;
		mazeCells[0,0].ApplyColor();
		StartCoroutine("TraceFinger");
	}
	/// <summary>
	/// Stops TraceFinger by its string name, which only works because SetupMaze started it with
	/// that same name.
	/// </summary>
	private void Lose(){
		isDrawing = false;
		StopCoroutine("TraceFinger");
		lineDrawer.canDraw=false;
		lineDrawer.removeLines();
	
	}
	private void ReleaseAll(){
		lineDrawer.canDraw=false;
		isFirstTime=true;
		canCheckState = true;
		for (int x = 0; x < maze.width; x++) {
			for (int y=0; y<maze.height; y++) {
				if(mazeCells[x,y].state==MazeCell.State.TRAVERSED){
					mazeCells[x,y].state=MazeCell.State.DEFAULT;
					mazeCells[x,y].left.SetActive(false);
					mazeCells[x,y].right.SetActive(false);
					mazeCells[x,y].up.SetActive(false);
					mazeCells[x,y].down.SetActive(false);
					mazeCells[x,y].ApplyColor();
				}
			}
		}
	}
	private MazeCell GetCellInPosition (Vector3 position) {
		for (int x = 0; x < maze.width; x++) {
			for (int y=0; y<maze.height; y++) {
				MazeCell testCell=mazeCells[y,x];
				if (RectTransformUtility.RectangleContainsScreenPoint(testCell.GetComponent<RectTransform>(), position,Camera.main))
				{
					return testCell;
				}
			}
		}
		return null;
	}
	IEnumerator TraceFinger(){
		bool touching=false;
		MazeCell lastCell=mazeCells[0,0];
		isDrawing = true;
		while (true) {
			yield return null;
			if(Input.GetMouseButton(0)){
				touching=true;
			}else if (touching){
				ReleaseAll();
				lastCell=mazeCells[0,0];
				touching=false;
			}
			
			if(touching){
				MazeCell touchingCell=GetCellInPosition(Input.mousePosition);
				if(touchingCell!=null ){
					int xd=touchingCell.x-lastCell.x;
					int yd=touchingCell.y-lastCell.y;
					// Only a single orthogonal step counts: last (2,3) to (2,4) gives xd=0, yd=1
					// and checks DOWN_WALL; a diagonal such as (3,4) sums to 2 and is ignored.
					if(Mathf.Abs(xd)+Mathf.Abs(yd)==1){
						
						if(yd>0){
							// Walls are read from lastCell's value; a blocked side skips the rest
							// of this frame with lastCell unchanged.
							if((lastCell.val &Maze.DOWN_WALL)!=0){
								continue;
							}
							else touchingCell.down .SetActive(true);
						}else if(yd<0){
							if((lastCell.val &Maze.TOP_WALL)!=0){
								continue;
							}
							else touchingCell.up.SetActive(true);
						}
						if(xd>0){
							if((lastCell.val &Maze.RIGHT_WALL)!=0){
								continue;
							}
							else touchingCell.right.SetActive(true);
						}else if(xd<0){
							if((lastCell.val &Maze.LEFT_WALL)!=0){
								continue;
							}
							else touchingCell.left.SetActive(true);
						}
						if(touchingCell.state==MazeCell.State.TARGET){

							touchingCell.left.SetActive(false);
							touchingCell.right.SetActive(false);
							touchingCell.up.SetActive(false);
							touchingCell.down.SetActive(false);
							CheckPrevious(lastCell,touchingCell);
							lineDrawer.removeLines();
							lineDrawer.canDraw=false;

							onReachTarget.Invoke();
							break;
						}else if(touchingCell.state==MazeCell.State.STARTING){
							
							touchingCell.left.SetActive(false);
							touchingCell.right.SetActive(false);
							touchingCell.up.SetActive(false);
							touchingCell.down.SetActive(false);
							lineDrawer.lineMaterial.color=Color.green;
						}
						
						if(lastCell.state!=MazeCell.State.STARTING){
							CheckPrevious(lastCell,touchingCell);
						}
						// Only DEFAULT cells join the path and become lastCell; stepping onto a
						// traversed cell lights its connector but leaves lastCell in place.
						if(touchingCell.state==MazeCell.State.DEFAULT){
							if(canCheckState==false){
								canCheckState=true;
							}
							touchingCell.state=MazeCell.State.TRAVERSED;
							touchingCell.ApplyColor();
							lastCell=touchingCell;
						}
					}
				}else{
					lineDrawer.removeLines();
					lineDrawer.canDraw=false;
				}
			}
		}
	}
	/// <summary>
	/// Lights the previous cell's connector toward the current one: a larger x on currentCell
	/// lights left, a larger y lights up; other pairs change nothing.
	/// </summary>
	public void CheckPrevious(MazeCell Lastcell, MazeCell currentCell){
		if(Lastcell.y == currentCell.y){
			if(Lastcell.x < currentCell.x){
				Lastcell.left.SetActive(true);
			}else if(Lastcell.x > currentCell.x){
				Lastcell.right.SetActive(true);
			}
		}else if(Lastcell.x == currentCell.x){
			if(Lastcell.y < currentCell.y){
				Lastcell.up.SetActive(true);
			}else if(Lastcell.y > currentCell.y){
				Lastcell.down.SetActive(true);
			}
		}
	}
	void Update(){
		if(triggerGenerate){
			SetupMaze();
			triggerGenerate=false;
		}
	}
}
