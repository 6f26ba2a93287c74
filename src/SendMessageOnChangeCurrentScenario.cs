/*
 * In multiplayer only, forwards each current-scenario change to a named method on a target object,
 * passing the scenario. When broadcast is set, it forwards to that object and all its children. It
 * can also fire once on enable with the current scenario, and it listens only while enabled.
 */
using UnityEngine;

public class SendMessageOnChangeCurrentScenario : MonoBehaviour
{
    /// <summary>
    /// If not specified will target self.
    /// </summary>    
    [Header("If not specified will target self.")]
    public GameObject targetObject;
    public string message;
    public bool broadcast;
    public bool triggetOnStart;

    void OnEnable()
    {
        if (Game.instance.isSinglePlayer)
            return;
        // Setting the target here makes later enables keep it, since the field stays filled.
        if (targetObject == null)
            targetObject = this.gameObject;
        if (triggetOnStart)
            Execute(Game.instance.currentScenario);
        Game.instance.onCurrentScenarioChanged.AddListener(Execute);
    }

    void OnDisable()
    {
        if (Game.instance.isSinglePlayer)
            return;
        Game.instance.onCurrentScenarioChanged.RemoveListener(Execute);
    }

    void Execute(Scenario scenario)
    {
        if (Game.instance.isSinglePlayer)
            return;
        if (broadcast)
            targetObject.BroadcastMessage(message, scenario);
        else
            targetObject.SendMessage(message, scenario);
    }
}
