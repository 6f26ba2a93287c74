/*
 * A coloured pad for StackColorGame. setIdentity picks its colour from a random roll and
 * game.lastID. When the pad collides with an object whose name contains "Line", it registers
 * itself as the game's current pad and enables the colour buttons 0.06 seconds later. A Lose
 * message reaching it destroys the pad.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class StackPad : MonoBehaviour 
{
    public StackColorGame  game;
    public StackColorGame.buttonId  myId;
    /// <summary>
    /// Indexed 0 Red, 1 Green, 2 Yellow, so at least three sprites are needed.
    /// </summary>
    public Sprite[] AvailableColors;
    public Color outLineColor;
    public Image colorImage;
     public string idString;
	void Start () 
	{
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only the collider's name, not its tag or layer, decides whether it counts as the line.
        if (coll.gameObject.name.Contains("Line"))
        {
            game.currentId = myId;
            game.currentTweenObject = this.gameObject;
            Invoke("hold",0.06f);
        }
    }
    private void hold()
    {
        game.EnableButtons();
    }
	 /// <summary>
	 /// Roughly 30% Red, 35% Green and 35% Yellow. When the roll repeats lastID, the pad gets a
	 /// different colour, so two pads in a row never match. The ranges meet, so a value such as
	 /// 30.5 gives Green.
	 /// </summary>
	 public void setIdentity()
	{

		// this is spawn rate!
		float spawnrate = Random.Range(0f,100f);

		if(spawnrate >= 0 && spawnrate <= 30)
		{
			// Example: a roll of 12.4 with lastID Red falls in the Red band but becomes Yellow,
			// with sprite 2 and type3.
			if(game.lastID == StackColorGame.buttonId.Red)
			{
				this.myId =  StackColorGame.buttonId.Yellow;
				this.colorImage.sprite = AvailableColors[2];
				game.lastID = StackColorGame.buttonId.Yellow;
				idString = "type3";
			}
			else
			{
				this.myId =  StackColorGame.buttonId.Red;
				this.colorImage.sprite = AvailableColors[0];
				game.lastID = StackColorGame.buttonId.Red;
				idString = "type1";
			}

		}
			
		else if(spawnrate > 30 && spawnrate <= 65)
		{
			if(game.lastID == StackColorGame.buttonId.Green)
			{
					this.myId = StackColorGame.buttonId.Red;
					this.colorImage.sprite = AvailableColors[0];
					game.lastID = StackColorGame.buttonId.Red;
					idString = "type1";

			}
			else
			{
					this.myId = StackColorGame.buttonId.Green;
					this.colorImage.sprite = AvailableColors[1];
					game.lastID = StackColorGame.buttonId.Green;
					idString = "type2";
			}
		}

		else if(spawnrate > 65 && spawnrate <= 100)
		{
			if(game.lastID == StackColorGame.buttonId.Yellow)
			{
				this.myId =  StackColorGame.buttonId.Green;
				this.colorImage.sprite = AvailableColors[1];
				game.lastID = StackColorGame.buttonId.Green;
				idString = "type2";
			}
			else
			{
				this.myId =  StackColorGame.buttonId.Yellow;
				this.colorImage.sprite = AvailableColors[2];
				game.lastID = StackColorGame.buttonId.Yellow;
				idString = "type3";
			}
		}
		else 	
		{
			this.myId =  StackColorGame.buttonId.Red;
			this.colorImage.sprite = AvailableColors[0];
			game.lastID = StackColorGame.buttonId.Red;
			idString = "type1";
		}
        // The helper gets the type string and the image's tint colour, not the colours inside the
        // sprite.
        GetComponentInChildren<TrainAccessibility>().Reroll(idString,colorImage.color);
	}

	 /// <summary>
	 /// Reached by the game's broadcast Lose when the pad sits below the game's object.
	 /// </summary>
	 private void Lose()
	 {
		 Debug.Log ("Destroying");
		 Destroy (this.gameObject);
	 }
}
