/*
 * Sends or broadcasts a named message to a target at any of the chosen lifecycle events; only
 * onEnable is on by default.
 */
using UnityEngine;

public class SendMessageOnEvent : MonoBehaviour {
    public GameObject target;
    public bool broadcast;
    public string message;

    public bool awake;
    public bool onEnable = true;
    public bool onDisable;
    public bool start;

    void DoIt()
    {
        if (broadcast)
        {
            target.BroadcastMessage(message);
        }
        else
        {
            target.SendMessage(message);
        }
    }

    void Awake()
    {
        // Awake runs before OnEnable and Start, so setting the default target here gives those
        // later calls a target.
        if (target == null)
        {
            target = gameObject;
        }
        if (awake)
        {
            DoIt();
        }
    }

    void OnEnable()
    {
        if (onEnable)
        {
            DoIt();
        }
    }

    void OnDisable()
    {
        if (onDisable)
        {
            DoIt();
        }
    }

    void Start()
    {
        if (start)
        {
            DoIt();
        }
    }
}
