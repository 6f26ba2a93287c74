using UnityEngine;

/// <summary>
/// Set the GameObject to which this script is attached to active when the current player turn changes
/// </summary>

public class SetActiveOnChangeCurrentPlayer : MonoBehaviour
{
    public bool triggerOnStart;
    public bool isMgHover;
    void Start ()
    {
        if (triggerOnStart)
            Execute(Game.instance.currentPlayer);
        // Subscribes in Start only and removes the listener when destroyed, so it keeps firing
        // while this object lives.
        Game.instance.onCurrentPlayerChanged.AddListener(Execute);
    }

    void OnDestroy()
    {
        Game.instance.onCurrentPlayerChanged.RemoveListener(Execute);
    }
    /// <summary>
    /// Either re-enables the hover through DisableMGHover, which must then be on this object, or
    /// reactivates this GameObject.
    /// </summary>
    void Execute(Character character)
    {
        if(isMgHover)
        GetComponent<DisableMGHover>().enableMGHover();
        else
        gameObject.SetActive(true);
    }
}
