/*
 * Stores each value reported through OnNumberFieldUpdated as Game.instance.skillsPerScenario.
 */
using UnityEngine;

[RequireComponent(typeof(NumberField))]
public class NumSkillsPerScenarioField : MonoBehaviour
{
	void OnNumberFieldUpdated(int fieldValue)
	{
		Game.instance.skillsPerScenario = fieldValue;
	}
}
