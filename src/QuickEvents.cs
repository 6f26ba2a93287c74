/*
 * Inspector-serializable UnityEvents that pass a Scenario or a Character to listeners.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ScenarioEvent : UnityEvent<Scenario> { }
[System.Serializable]
public class CharacterEvent : UnityEvent<Character> { }
