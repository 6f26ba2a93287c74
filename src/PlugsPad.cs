/*
 * Makes one pad in the cable game react to the pointer entering it. Reinitialize, sent by message
 * each round, resets the pad, hides its circle and registers a PointerEnter entry on the parent
 * EventTrigger. On the first entry while the game runs, the pad compares its MyID with the next ID
 * in the game's TargetNumber. It then reports a correct or wrong move through Turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlugsPad : MonoBehaviour
{
    public CablePlugGame game;
    public int MyID;
    public GameObject circle;
    EventTrigger trigger;
    EventTrigger.Entry entry;
    bool isVisited;
    Fade _fade;
    void OnEnable()
    {

    }

    void Update()
    {


    }

    /// <summary>
    /// Replaces its PointerEnter entry on the parent EventTrigger each time it runs; the entry's
    /// listeners are removed on a visit.
    /// </summary>
    void Reinitialize()
    {
        isVisited = false;

        // The first child must be the circle; it takes the pad's own colour.
        circle = transform.GetChild(0).gameObject;
        circle.GetComponent<UnityEngine.UI.Image>().color = gameObject.GetComponent<UnityEngine.UI.Image>().color;

        circle.SetActive(false);

        trigger = GetComponentInParent<EventTrigger>();

        // The last round's entry is taken out before this round's is added.
        trigger.triggers.Remove(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((eventData) =>
        {
            onPointerEnter();
        });

        trigger.triggers.Add(entry);
        _fade = GetComponentInParent<Fade>();
    }
    public void onPointerEnter()
    {
        // running is false before StartGame and after the match ends, which also keeps
        // currentMoves from indexing past TargetNumber.
        if (!game.running || isVisited)
        {
            return;
        }
        isVisited = true;
        Debug.Log("onPointerEnter" + MyID);


        entry.callback.RemoveAllListeners();
        // With TargetNumber {2, 0, 1} and currentMoves 0, pad 2 is correct and lets the line draw,
        // while entering pad 0 first loses with WRONG CHOICE.
        if (MyID == game.TargetNumber[game.currentMoves])
        {
            game.line.canDraw = true;
            circle.SetActive(true);
            _fade.AddImageToGamePanel(circle.GetComponent<UnityEngine.UI.Image>());
            game.Turn(true);
        }
        else if (game.TargetNumber[game.currentMoves] != -1 && MyID != game.TargetNumber[game.currentMoves])
        {
            game.loseText = "You Lose";
            game.failString = "WRONG CHOICE";
            game.Turn(false);
        }
    }
}
