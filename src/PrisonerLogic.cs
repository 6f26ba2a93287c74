/*
 * Controls one prisoner: its tweened wandering, how it follows a drag, and the trigger checks that
 * decide whether a drop lands in the right jail. Movement alternates with the manager, since each
 * tween's completion calls CenterPrisoner or MovePrisoner, and those start the next tween here.
 * Dragging cancels the tween and follows the pointer. Entering the jail whose name matches colour
 * while held locks the prisoner into it and calls turn, while entering any other jail calls fail.
 * Dropping outside a matching jail returns the prisoner to the centre loop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PrisonerLogic : MonoBehaviour {



    public float maxSpeed;
    public float minSpeed;
    public bool isJailed;
    public bool isCenter;
    public RectTransform rt;
    public AudioSource onDrag;
    public AudioSource onDropCell;

    /// <summary>
    /// True while a held prisoner overlaps the jail of its own colour. DropPrisoner reads it to
    /// choose between locking the prisoner in and sending it back to the loop.
    /// </summary>
    bool isCorrectJail;
    bool allowedMovement;
    /// <summary>
    /// Set on entering the matching jail. From then on triggers are ignored and Update pins the
    /// prisoner to the jail centre.
    /// </summary>
    bool hasJailed;
    
    Vector2 destination;
    public bool isPickedUp;

    /// <summary>
    /// Compared against jail object names in the trigger handlers, so it must match the suffix of
    /// names such as JailRed.
    /// </summary>
    public string colour;
    public Color activeColour;
    Color unactiveColour;
    public Color green;
    public Color yellow;
    public Color blue;
    public Color red;
    public Color[] unactiveColors;
    public PrisonerGameManager game;
    /// <summary>
    /// The float overload of Random.Range includes both ends, so with minSpeed 2 and maxSpeed 3
    /// each leg lasts between 2 and 4 seconds.
    /// </summary>
    public void TweenMove(Vector2 target, LeanTweenType type){
        allowedMovement = false;
        destination = target;
        LeanTween.move(rt, target, Random.Range(minSpeed, maxSpeed + 1)).setEase(type).setOnComplete(onMovedOther);
    }

    public void TweenMoveCentre(Vector2 target, LeanTweenType type)
    {
        allowedMovement = false;
        destination = target;
        LeanTween.move(rt, target, Random.Range(minSpeed, maxSpeed + 1)).setEase(type).setOnComplete(onMovedCentre);
    }

    void TweenComplete()
    {
        allowedMovement = true;
        isCenter = false;
    }

    void onMovedCentre()
    {
        game.MovePrisoner(this);
    }

    void onMovedOther()
    {
        game.CenterPrisoner(this);
    }

    public bool CheckForComplete(){
        return allowedMovement;
    }

    /// <summary>
    /// Maps 0 to green, 1 to red, 2 to blue and 3 to yellow. The faded colours sit in a different
    /// order in unactiveColors (green 0, blue 1, yellow 2, red 3), which therefore needs four
    /// entries. Any other value keeps the previous colours.
    /// </summary>
    public void SetColour (int num) {
        Image img = gameObject.GetComponent<Image>();
        if(num == 0)
        {
            activeColour = green;
            unactiveColour = unactiveColors[0];
            colour = "Green";
        }
        if (num == 1)
        {
            activeColour = red;
            unactiveColour = unactiveColors[3];
            colour = "Red";
        }
        if (num == 2)
        {
            activeColour = blue;
            unactiveColour = unactiveColors[1];
            colour = "Blue";
        }
        if (num == 3)
        {
            activeColour = yellow;
            unactiveColour = unactiveColors[2];
            colour = "Yellow";
        }

        img.color = activeColour;
        isCorrectJail = false;
        isJailed = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (hasJailed || !game.running)
        {
            return;
        }

        //If not held, but found jail then default to centre
        if (!isPickedUp)
        {
            // Cancels the running tween first so its completion callback does not start a second
            // path alongside the new centre tween.
            if (other.gameObject.name.Contains("Jail") || other.gameObject.name.Contains("Border"))
            {
                LeanTween.cancel(gameObject);
                isCenter = false;
                allowedMovement = false;
                game.CenterPrisoner(this);
            }
               
        }

        // Past this point the prisoner is held and not yet locked into its own jail.
        if (isCorrectJail || !isPickedUp)
        {
            return;
        }

        //Cell behaviour
        if (other.gameObject.name == "JailRed" && colour == "Red")
        {
            isCorrectJail = true;
            hasJailed = true;
            // Parented before turn so the prisoner moves with the jail when turn rotates the jail
            // positions. The matching names must be exact, while the last branch catches any other
            // name containing Jail.
            transform.parent = game.redJail.transform;
            game.turn();
            transform.localPosition = Vector3.zero;
        }
        else if (other.gameObject.name == "JailGreen" && colour == "Green")
        {
            isCorrectJail = true;
            hasJailed = true;
            transform.parent = game.greenJail.transform;
            game.turn();
            transform.localPosition = Vector3.zero;
        }
        else if (other.gameObject.name == "JailBlue" && colour == "Blue")
        {
            isCorrectJail = true;
            hasJailed = true;
            transform.parent = game.blueJail.transform;
            game.turn();
            transform.localPosition = Vector3.zero;
        }
        else if (other.gameObject.name == "JailYellow" && colour == "Yellow")
        {
            isCorrectJail = true;
            hasJailed = true;
            transform.parent = game.yellowJail.transform;
            game.turn();
            transform.localPosition = Vector3.zero;
        }
        //Any other jail = Fail
        else if (other.gameObject.name.Contains("Jail"))
        {
            // Stops the tween loop and further trigger handling before Lose runs.
            game.running = false;
            game.fail();
        }
    }

    private void Update()
    {
        // The pointer can keep dragging after jailing, so the position is reset every frame to
        // hold the prisoner at the jail centre.
        if (hasJailed)
        {
            if (transform.localPosition != Vector3.zero)
            {
                transform.localPosition = Vector3.zero;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (hasJailed)
        {
            return;
        }

        if (other.gameObject.name == "JailRed" && colour == "Red")
        {
            isCorrectJail = false;
        }
        else if (other.gameObject.name == "JailGreen" && colour == "Green")
        {
            isCorrectJail = false;
        }
        else if (other.gameObject.name == "JailBlue" && colour == "Blue")
        {
            isCorrectJail = false;
        }
        else if (other.gameObject.name == "JailYellow" && colour == "Yellow")
        {
            isCorrectJail = false;
        }
        else if (other.gameObject.name == "Boarder")
        {
            isCorrectJail = false;
        }
    }

    /// <summary>
    /// The first call of a drag plays the sound, marks the prisoner as held and, on mutated levels,
    /// greys out the jails. Every call cancels any tween so it cannot fight the pointer. A z of 10
    /// places the point 10 units in front of the main camera.
    /// </summary>
    public void DragPrisoner()
    {
        if (!isPickedUp)
        {
            if (Game.instance.GetComponent<AudioResources>().sfx)
            {
                onDrag.Play();
            }

            isPickedUp = true;
            if (Game.instance._difficultyManager.isMutated)
            {
                game.apply_Mutation();
            }
        }
        LeanTween.cancel(gameObject);
        Vector3 screenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f);
        transform.position = Camera.main.ScreenToWorldPoint(screenPosition);
    }

    /// <summary>
    /// Disables the first EventTrigger found on this object or its children, so a jailed prisoner
    /// takes no more drag or drop input.
    /// </summary>
    public void KillEvTrigger()
    {
        EventTrigger evTrigger = gameObject.GetComponentInChildren<EventTrigger>();
        evTrigger.enabled = false;
        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// In the correct jail, the prisoner fades to its inactive colour and its input is locked.
    /// Otherwise it rejoins the centre loop and the jail colours are restored, undoing any mutation
    /// from the pickup.
    /// </summary>
    public void DropPrisoner()
    {
        isPickedUp = false;
        if (isCorrectJail)
        {
            if (Game.instance.GetComponent<AudioResources>().sfx)
            {
                onDropCell.Play();
            }
            allowedMovement = false;
            isJailed = true;
            Image img = gameObject.GetComponent<Image>();
            img.color = unactiveColour;
            KillEvTrigger();
        }
        else
        {
            isPickedUp = false;
            isCenter = false;
            game.CenterPrisoner(this);
            game.resetColors();
            Debug.Log("Searching Centre");
        }
    }


}
