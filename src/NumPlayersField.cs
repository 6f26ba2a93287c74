/*
 * Stores each value reported through OnNumberFieldUpdated as Game.instance.numberOfPlayers.
 */
using UnityEngine;

[RequireComponent(typeof(NumberField))]
public class NumPlayersField : MonoBehaviour
{

	void OnNumberFieldUpdated(int fieldValue)
	{
		Game.instance.numberOfPlayers = fieldValue;
	}
}
