/*
 * Detects an upward swipe of the first touch and slides this panel out. A touch start plays an
 * optional bump tween toward targetPosition. A touch end that is long, mostly vertical and upward
 * runs the screen-specific action, a sound and the slide-out. When the slide-out completes,
 * onDisappear enables the next button or unlocks the game UI and raises onUnlock. isDone keeps a
 * bump or a return from starting while another 0.4 s tween runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeDetector : MonoBehaviour{
    public delegate void UnlockAtion();

    /// <summary>
    /// Static, so subscribers hear unlocks from any instance; it is raised only on the lock screen.
    /// </summary>
    public static event UnlockAtion onUnlock;
    public float minSwipeDistY;
       
    private Vector2 startPos;
    private Vector2 EndPos;
    private Vector2 direction;
    
    
    public GameObject arrow;
	public bool isRoundLockScreen;
    public AlienInvite alienInvite;
	public GameObject AnimationParent;
	public Tutorial tutorialScript;
	public AudioSource swipeSound;
	
   
    
    
    
    public LeanTweenType Tweentype=LeanTweenType.easeInOutBounce;
    
    /// <summary>
    /// Cleared while a bump or slide-out runs; only setIsDone, invoked 0.4 s after a bump, sets it
    /// back.
    /// </summary>
    private bool isDone=true;
   
   
    private RectTransform _transform;
    private Vector2 orignalPos;
    public RectTransform targetPosition;
    public RectTransform targetPositionTween;

    private bool isSet;
    
    public Button nextButton;
    public Text nextText;
    public Color InactiveColor;
    public bool shouldBump=false;
    public PlayerActions playerAction;
    
    
    void Start(){
        _transform=gameObject.GetComponent<RectTransform>();
        orignalPos=gameObject.GetComponent<RectTransform>().anchoredPosition;
     
        isSet=true;
        
    }
    
    /// <summary>
    /// The lock screen disables UI until the swipe completes; elsewhere the next button stays off
    /// until then.
    /// isSet prevents GoBack before Start has cached the original position.
    /// </summary>
    void OnEnable(){
        if(!isRoundLockScreen){
        nextButton.interactable=false;
        }else
        {
            Game.instance.isUIUnlocked=false;
        }
        if(isSet){
            GoBack();
        }
        
    }
    
    void Update() {
        if (Input.touchCount > 0){
            if (Input.GetTouch(0).phase == TouchPhase.Began){
                startPos = Input.GetTouch(0).position;
                PlayTween();
             }
        }

        if (Input.touchCount > 0){
            if (Input.GetTouch(0).phase == TouchPhase.Ended){
               
                EndPos = Input.GetTouch(0).position;
                direction = EndPos - startPos;
                
                // minSwipeDistY is compared with the full distance, not just the vertical part.
                // With 100, a move of (30, 120) is about 123.7 long and mostly vertical, and since
                // it points upward it counts.
                if (minSwipeDistY < Vector2.Distance(startPos,EndPos) && Mathf.Abs(direction.y) > Mathf.Abs(direction.x)){
                        if(direction.y > 0) {
						if(isRoundLockScreen){
							alienInvite.checkIfInviteValid();
						}else{
							// Turning AnimationParent off and on runs OnDisable and OnEnable on it
							// and its children, restarting them.
							AnimationParent.SetActive(false);
							
							
							AnimationParent.SetActive(true);
							tutorialScript.checkIfChracterTextShown();
						}
						if(Game.instance.transform.GetComponent<AudioResources>().sfx){
						swipeSound.Play();
						}
						
						playSwipeTween();
	                   }
					}
                     // A release during a running tween waits 0.4 s, the tween length, before
                     // returning the panel.
                     if (isDone){
                        GoBack();
                    }
                     else{
                        Invoke("GoBack",.4f);
                    }
                    
             }
        }  
    }
	void playSwipeTween(){
		isDone=false;
		
        if(isRoundLockScreen){
          playerAction.BroadcastMessage("Reinitialize");
        }
        LeanTween.move(_transform,targetPositionTween.anchoredPosition,.4f).setEase(Tweentype).setOnComplete(onDisappear);
    }
    /// <summary>
    /// Runs when the slide-out finishes; elsewhere it enables the next button, and on the lock
    /// screen it marks the turn played and fires onUnlock for subscribers.
    /// </summary>
    void onDisappear(){
        
        
        if(!isRoundLockScreen){
        nextButton.interactable=true;
        }else
        {
            Game.instance.isUIUnlocked=true;
            Game.instance.isTurnPlayed = true;
            
            if(onUnlock != null)
            {
                onUnlock();
            }
            GameObject.FindWithTag("GameParentPanel").BroadcastMessage("ActivateTutorialNow");
        }
        
        gameObject.SetActive(false);
        // Position is restored after hiding so the next enable starts from the cached spot.
        _transform.anchoredPosition=orignalPos;
    }

    void GoBack(){
        if(isDone && shouldBump){
            Debug.Log("I am realesing finger");
            // A 0.05 s return to the cached position, run only when bumping is on and no tween is
            // pending.
            LeanTween.move(_transform,orignalPos,.05f).setEase(Tweentype);
        }
    }
    void PlayTween(){
    
        if(isDone && shouldBump){
            isDone=false;
            Invoke("setIsDone",.4f);
            LeanTween.move(_transform,targetPosition.anchoredPosition,.4f).setEase(Tweentype).setOnComplete(onComplete);
        }
    }
    void onComplete(){
        
    }
    void setIsDone(){
        isDone=true;
    }
   }
