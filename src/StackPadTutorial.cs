/*
 * A pad for StackGameTutorial. It uses the same colour roll as StackPad, but written against the
 * tutorial's buttonId and lastID. When it touches an object whose name contains "Line", it sets
 * itself as the tutorial's current pad but, unlike StackPad, enables no buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class StackPadTutorial : MonoBehaviour
{
    public StackGameTutorial game;
    public StackGameTutorial.buttonId myId;
	/// <summary>
	/// Indexed 0 Red, 1 Green, 2 Yellow; at least three sprites are required.
	/// </summary>
	public Sprite[] AvailableColors;
	public Image colorImage;
	public string idString;
	void Start()
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// The collider's name alone decides whether it counts as the line.
		if (coll.gameObject.name.Contains("Line"))
		{
			game.currentId = myId;
			game.currentTweenObject = this.gameObject;
		
		}
	}
	 /// <summary>
	 /// Uses the same colour rule as StackPad: a new pad never repeats the last pad's colour, and
	 /// the ranges meet.
	 /// </summary>
	 public void setIdentity()
	{

		// this is spawn rate!
		float spawnrate = Random.Range(0f,100f);

		if(spawnrate >= 0 && spawnrate <= 30)
		{
			// Example: with lastID Yellow, a roll of 80 lands in the Yellow band and gives Green,
			// sprite 1, type2.
			if(game.lastID == StackGameTutorial.buttonId.Red)
			{
				this.myId =  StackGameTutorial.buttonId.Yellow;
				this.colorImage.sprite = AvailableColors[2];
				game.lastID = StackGameTutorial.buttonId.Yellow;
				idString = "type3";
			}
			else
			{
				this.myId =  StackGameTutorial.buttonId.Red;
				this.colorImage.sprite = AvailableColors[0];
				game.lastID = StackGameTutorial.buttonId.Red;
				idString = "type1";
			}

		}
			
		else if(spawnrate > 30 && spawnrate <= 65)
		{
			if(game.lastID == StackGameTutorial.buttonId.Green)
			{
					this.myId = StackGameTutorial.buttonId.Red;
					this.colorImage.sprite = AvailableColors[0];
					game.lastID = StackGameTutorial.buttonId.Red;
					idString = "type1";

			}
			else
			{
					this.myId = StackGameTutorial.buttonId.Green;
					this.colorImage.sprite = AvailableColors[1];
					game.lastID = StackGameTutorial.buttonId.Green;
					idString = "type2";
			}
		}

		else if(spawnrate > 65 && spawnrate <= 100)
		{
			if(game.lastID == StackGameTutorial.buttonId.Yellow)
			{
				this.myId =  StackGameTutorial.buttonId.Green;
				this.colorImage.sprite = AvailableColors[1];
				game.lastID = StackGameTutorial.buttonId.Green;
				idString = "type2";
			}
			else
			{
				this.myId =  StackGameTutorial.buttonId.Yellow;
				this.colorImage.sprite = AvailableColors[2];
				game.lastID = StackGameTutorial.buttonId.Yellow;
				idString = "type3";
			}
		}
		else 	
		{
			this.myId =  StackGameTutorial.buttonId.Red;
			this.colorImage.sprite = AvailableColors[0];
			game.lastID = StackGameTutorial.buttonId.Red;
			idString = "type1";
		}
        // Passes the type string and the image's tint colour to the accessibility helper.
        GetComponentInChildren<TrainAccessibility>().Reroll(idString,colorImage.color);
	}

	 /// <summary>
	 /// Destroys the pad when a Lose message reaches it.
	 /// </summary>
	 private void Lose()
	 {
		 Debug.Log ("Destroying");
		 Destroy (this.gameObject);
	 }
}
