/*
 * Stores each value reported through OnNumberFieldUpdated as Game.instance.turns.
 */
using UnityEngine;

[RequireComponent(typeof(NumberField))]
public class NumTurnsField : MonoBehaviour
{

	void OnNumberFieldUpdated(int fieldValue)
	{
		Game.instance.turns = fieldValue;
	}
}
