using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Concrete subclasses so these generic UnityEvents can appear in the inspector.
/// </summary>
public class ScenarioEvent : UnityEvent<Scenario> { }
public class CharacterEvent : UnityEvent<Character> { }
