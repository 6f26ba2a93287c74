/*
 * Runs the finger-vote panel that confirms eliminating a player. On enable it shows the target's
 * name and portrait and switches on as many readers as the vote needs. It then counts the fingers
 * reported through AddFinger and RemoveFinger. Once the count equals the required number, it hides
 * the cancel and toggle buttons and runs a timed countdown that ends in Confirm, which raises the
 * confirmed event, flags the elimination, stops its audio and destroys the panel. Lifting a finger
 * or calling ResetVotes stops the countdown by name and restores the buttons and progress display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DecisionConfirmation : MonoBehaviour {

    public FingerReader[] readers;
    /// <summary>
    /// Seconds the full vote must be held before Confirm runs; the countdown divides elapsed time
    /// by it to get a 0-to-1 progress value.
    /// </summary>
    public float confirmationTime = 3f;
    /// <summary>
    /// Reused by the countdown as its elapsed-seconds timer; it is zeroed when the countdown starts
    /// and again when it ends, so the inspector value is not read.
    /// </summary>
    public float countdownTime = 3f;

    /// <summary>
    /// Inspector switch: setting it makes the next Update clear it and call Confirm once.
    /// </summary>
    public bool debugConfirm = false;

    public UnityEvent OnConfirmedEvent = new UnityEvent();
    public UnityEvent OnCanceledEvent = new UnityEvent();

    public GameObject normalizedTimeReceiver;
    public GameObject cancelButton;
    public GameObject togglebutton;
    private int placedFingers = 0;

    /// <summary>
    /// Number of fingers needed to start the countdown; Init recomputes it on every enable.
    /// </summary>
    private int activeReaders = 6;

    public Text playerName;
    public PlayMovie playerAvatar;
    public RawImage playerPortrait;

    public AudioSource fingerPrintSound;
    public AudioSource eliminationSound;
    public AudioSource eliminationCancel;
    public GameObject hud;
    public GameObject Results;
    public Animator _heartAnim;



    void Update()
    {
        if(debugConfirm)
        {
            debugConfirm = false;
            Confirm();
        }

    }

    void OnEnable()
    {
     
        Init();

    }

    private void Init()
    {
       playerName.text = Game.instance.toBeKilled.playerName;
       // With the improve-performance setting at 0, an animated portrait indexed by the target's
       // skill is played; any other value shows a still texture from the same index instead.
       if (Game.instance.hasImprovePerformanceEnabled == 0)
       {
           playerAvatar.videoToPlay = Game.instance.GetComponent<PortraitResources>().animatedPortraits[Game.instance.toBeKilled.skill];
           playerAvatar.PlayVideoCaller();
       }
       else
       {
           playerPortrait.texture = Game.instance.GetComponent<PortraitResources>().portraits[Game.instance.toBeKilled.skill].texture;
       }
       // Required readers depend on how many players are alive and on whether a secondary alien
       // exists: six alive with a secondary alien gives 4, without one 5; five alive gives 3 or 4
       // the same way; four alive gives 3 and three gives 2. Any other live count leaves it at 0,
       // so no reader is switched on here.
       activeReaders = 0;
       switch(getLivePlayersCount())
       {

                case 6:
                  
                    if (Game.instance.currentSecondaryAlien != null)
                    {
                        activeReaders = 4;
                    }
                    else
                    {
                        activeReaders = 5;
                    }
                break;

            case 5:
                if (Game.instance.currentSecondaryAlien != null)
                {
                    activeReaders = 3;
                }
                else
                {
                    activeReaders = 4;
                }
                break;
          
               case 4:
                  activeReaders = 3;
               break;

               case 3:
                  activeReaders = 2;
               break;

       }

       // Only the first activeReaders entries are activated, so readers must hold at least that
       // many; later entries are left in whatever state they were.
       for(int i =0 ; i < activeReaders; i++)
       {
           readers[i].gameObject.SetActive(true);
       }

    }

    /// <summary>
    /// Counts the characters whose isAlive flag is set.
    /// </summary>
    private int getLivePlayersCount()
    {
        int count = 0;
        for(int i = 0; i < Game.instance.characters.Count; i++)
        {
            if(Game.instance.characters[i].isAlive)
            {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// The elimination flag is set after the listeners have run, and the panel is destroyed last.
    /// </summary>
    private void Confirm()
    {
       
        OnConfirmedEvent.Invoke();
        Game.instance.isSomeoneEliminated = true;
        Game.instance.GetComponent<AudioResources>().StopElimination();
        Destroy(gameObject);
    }

    /// <summary>
    /// Same teardown as Confirm, but raises the cancel event and leaves the elimination flag
    /// unchanged.
    /// </summary>
    private void Cancel()
    {
        OnCanceledEvent.Invoke();

        Game.instance.GetComponent<AudioResources>().StopElimination();
        Destroy(gameObject);
    }

    IEnumerator CountdownConfirmation()
    {
        // Elapsed time restarts at zero; the elimination sound plays only when sound effects are
        // on.
        countdownTime = 0f;

        if (Game.instance.GetComponent<AudioResources>().sfx)
           eliminationSound.Play();
        while (countdownTime < confirmationTime)
        {
            // Waits one frame before each update. With confirmationTime 3 the receiver gets 0 on
            // the first frame and about 0.5 after 1.5 seconds, and Confirm runs on the first frame
            // where elapsed time reaches 3.
            yield return null;
            if(normalizedTimeReceiver!= null)
            {
                 normalizedTimeReceiver.GetComponent<RectScaleTimer>().UpdateTime(countdownTime / confirmationTime);

            }
            countdownTime += Time.deltaTime;
        }
        countdownTime = 0f;
        Confirm();
    }


    /// <summary>
    /// Called by the readers through SendMessage. Only the press that makes the count equal
    /// activeReaders starts the countdown; it is started by name so the string StopCoroutine calls
    /// can stop it.
    /// </summary>
    public void AddFinger()
    {
        placedFingers++;
        if (Game.instance.GetComponent<AudioResources>().sfx)
            fingerPrintSound.Play();
        if (placedFingers == activeReaders)
        {
            cancelButton.SetActive(false);
            togglebutton.SetActive(false);
            _heartAnim.SetInteger("Start", 1);
            StartCoroutine("CountdownConfirmation");
        }
    }

    /// <summary>
    /// Undoes one finger and stops any running countdown. The sound, heart animation and progress
    /// bar return to idle, and the cancel and toggle buttons come back.
    /// </summary>
    public void RemoveFinger()
    {
        if (Game.instance.GetComponent<AudioResources>().sfx)
            eliminationCancel.Play();
        placedFingers--;
        eliminationSound.Stop();
        _heartAnim.SetInteger("Start", 0);
        cancelButton.SetActive(true);
        togglebutton.SetActive(true);

        normalizedTimeReceiver.GetComponent<RectScaleTimer>().UpdateTime(0f);
        StopCoroutine("CountdownConfirmation");

    }


    /// <summary>
    /// Zeroes the count without raising events and stops the countdown. It resets the toggle reader
    /// on every active reader, plus any skull animation, so the vote can start again from nothing.
    /// </summary>
    public void ResetVotes()
    {
        placedFingers = 0;
        eliminationSound.Stop();
        _heartAnim.SetInteger("Start", 0);
        cancelButton.SetActive(true);
        togglebutton.SetActive(true);

        normalizedTimeReceiver.GetComponent<RectScaleTimer>().UpdateTime(0f);
        StopCoroutine("CountdownConfirmation");

        for (int i = 0; i < readers.Length; i++)
        {
            if(readers[i].gameObject.activeInHierarchy)
                 readers[i].gameObject.GetComponent<ToggleFingureReader>().Reset();
            if(readers[i].gameObject.GetComponent<Skull_Animation>() != null)
                   readers[i].gameObject.GetComponent<Skull_Animation>().Reset();
        }
    }



}
