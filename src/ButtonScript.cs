/*
 * Handles a click on one entry of the invite chooser. The entry becomes
 * alienInvite.targetAlienIndex and turns red, and every other entry in alienInvite.players turns
 * white.
 */
using UnityEngine;
using Boomlagoon.JSON;
using UnityEngine.UI;
using UnityEngine.Events;


public class ButtonScript : MonoBehaviour {

	public AlienInvite alienInvite;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}

  public void onClick()
	{
		// The object's name must be a plain integer, or int.Parse throws.
		alienInvite.targetAlienIndex = int.Parse (gameObject.name);
		Debug.Log("Alien Target is:" + alienInvite.targetAlienIndex);
		gameObject.GetComponent<Text>().color = Color.red;
		reset(int.Parse (gameObject.name));
	}

	private void reset(int j)
	{
    for (int i = 0; i < alienInvite.players.Length ; i++)
			{
				if(i == j)
				{
				alienInvite.players[i].GetComponent<Text>().color = Color.red;
				}else{

				alienInvite.players[i].GetComponent<Text>().color = Color.white;
				}
			}

	}
}
