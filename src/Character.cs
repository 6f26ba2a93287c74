/*
 * Holds each player's game state: skill index, alien and invite flags, current task and names.
 * isPlaying reports isAlive.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	[Header("Gameplay info")]
	public int skill;
	public bool isAlien;
	public Task currentTask;
	public bool isInvited;
	public bool beenSpecial;
	public bool isColorBlind;
	

[Header("Display info")]
	
	public string skillName;

[Header("Player info")]
	
	public string playerName;

    public bool isAlive = true;

    public bool isPlaying() { return isAlive; }
}
