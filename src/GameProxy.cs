/*
 * Forwards messages by method name to the Game instance, which is cached in Awake. This lets UI
 * events call Game methods without a direct reference.
 */
using UnityEngine;

public class GameProxy : MonoBehaviour
{
	public Game game;

	void Awake()
	{
		game = Game.instance;
	}

	public void ProxyBoolMessage(string message, bool parameter)
	{
		game.SendMessage(message, parameter);
	}

	public void ProxyMessage(string message)
	{
		Debug.Log("= " + message);
		game.SendMessage(message);
	}

	public void ProxyMessage(string message, SendMessageOptions sendMessageOptions)
	{
		game.SendMessage(message, sendMessageOptions);
	}
}
