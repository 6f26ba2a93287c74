/*
 * A choice button for one character: regular buttons raise onPlayerChosen with their character,
 * while alien-choice buttons mark their character as invited, set Game.instance.alienInvited and
 * destroy the object tagged "alienChoosePanel".
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayerChosenEvent : UnityEvent<Character>
{
	// Used as a parameter.
}

public class PlayerChoice : MonoBehaviour
{
	public PlayerChosenEvent onPlayerChosen;

	[Header("Set with SetPlayer message.")]
	public Character player;
	public bool isAlienChoice;


    public PlayerChoice()
    {
        onPlayerChosen = new PlayerChosenEvent();
    }

    public void SetPlayer(Character player)
	{
		this.player = player;
		// An alien-choice button removes itself when handed an alien character, so only non-alien
		// characters can be invited through it.
		if (isAlienChoice) {
			if (this.player.isAlien) {
				Destroy (gameObject);
			}
		}
	}

	public void ChooseThisPlayer()
	{
		if (!isAlienChoice) { 
			onPlayerChosen.Invoke (player);
		} 
		else 
		{
			//Alien Invited
			player.isInvited = true;
			Game.instance.alienInvited = true;
			Destroy (GameObject.FindGameObjectWithTag ("alienChoosePanel"));
        }
	}
}
