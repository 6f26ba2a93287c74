/*
 * While enabled, forwards every change of Game's current player as message to targetObject, or to
 * this object if none is set. In single-player games, all of it is skipped.
 */
using UnityEngine;

public class SendMessageOnChangeCurrentPlayer : MonoBehaviour {

[Header("If not specified will target self.")]
public GameObject targetObject;
public string message;
public bool broadcast;
public bool triggetOnStart;

  void OnEnable ()
  {
    if(Game.instance.isSinglePlayer)
	{	
	return;
	}
	if (targetObject == null)
    {
      targetObject = gameObject;
    }
    // With triggetOnStart, the current player is sent once on enable, before any change happens.
    if (triggetOnStart)
    {
      Execute(Game.instance.currentPlayer);
    }
    Game.instance.onCurrentPlayerChanged.AddListener(Execute);
  }
  void OnDisable ()
  {
    if(Game.instance.isSinglePlayer)
	{	
	return;
	}
    Game.instance.onCurrentPlayerChanged.RemoveListener(Execute);
  }
  void Execute(Character character)
  {
    if(Game.instance.isSinglePlayer)
	{	
	return;
	}
	if (broadcast)
    {
      targetObject.BroadcastMessage(message, character);
    }
    else {
      // A plain SendMessage is skipped for an inactive target; broadcast has no such check.
      if (targetObject.activeSelf)
      {
        targetObject.SendMessage(message, character);
      }
    }
  }
}
