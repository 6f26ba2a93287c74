/*
 * Makes each train segment react to the pointer entering it. Start adds a PointerEnter entry to
 * the parent EventTrigger. While BoxTrain has turned clicking on, entering reports the segment's
 * colour to TrainGame.PassColor and plays a grow-then-shrink tween that ends with the segment
 * transparent. BoxTrain calls MovedBack when it recycles the segment, restoring the pattern and
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TrainSegment : MonoBehaviour
{
    private EventTrigger trigger;

    private EventTrigger.Entry entry;

    public Image pattern;

    public string patternType;

    TrainGame gameScript;

    bool isClicking;

    // Use this for initialization
    void Start()
    {
        gameScript = GetComponentInParent<TrainGame>();

        trigger = GetComponentInParent<EventTrigger>();

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        // The entry fires on PointerEnter and calls onPointerExit.
        entry.callback.AddListener((eventData) => { onPointerExit(); });

        trigger.triggers.Add(entry);
    }

    public void IsClicking(bool val)
    {
        isClicking = val;
    }

    public void onPointerExit()
    {
        if(isClicking)
        {
            // The colour is reported before the tween starts, because Hide later makes it
            // transparent.
            gameScript.PassColor(gameObject.GetComponent<Image>().color);
            DeathTween();
            if (gameObject.activeSelf)
            {
                GetComponentInParent<TrainGame>().scoredSfx.Play();
            }
        }
    }

    private void Hide()
    {
        transform.localScale = new Vector3(1, 1, 1);
        GetComponent<Image>().color = new Color(0, 0, 0, 0);
        pattern.color = new Color(0, 0, 0, 0);
    }

    private void DeathTween()
    {
        // Grows to 1.5 scale over 0.2 s, then shrinks to 0 over 0.1 s. Hide then restores scale 1
        // but leaves the segment invisible.
        LeanTween.scale(gameObject, new Vector3(1.5f, 1.5f, 1.5f), .2f).setOnComplete(DeathTweenTwo);
    }

    private void DeathTweenTwo()
    {
        LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), .1f).setOnComplete(Hide);
    }

    public void MovedBack()
    {
        pattern.color = new Color(1, 1, 1, 1);
        // Cancelling pending tweens keeps a late Hide from blanking the segment after it has been
        // recycled and recoloured.
        LeanTween.cancel(gameObject);
        transform.localScale = new Vector3(1, 1, 1);
    }
}
