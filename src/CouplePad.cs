/*
 * A UI pad that wanders between randomly chosen free PointData positions until it is matched. It
 * tweens to a reserved point, then releases it, draws another and tweens again. CouplingGame
 * drives it by message name: StartPadsMovement begins the wandering, stopMovement cancels it, and
 * CouplingGame.Reinitialize clears its flags. Drag calls Turn when the pad and its Partner, or all
 * of its partners in mutated mode, sit in the drop zone. Turn freezes the pads involved, marks
 * them matched and reports one move to the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class CouplePad : MonoBehaviour {
	public bool isIn;
	public bool isPicked;
    public bool hasMatched;

    public CouplingGame.COLOR color;

    public RectTransform _transform;
    public CouplePad Partner;
    public CouplePad Follower;
    public RectTransform partnet;

    public int coupleMade;
    private Vector3 orignalPos;

    public float followTime = 5f;
    public LeanTweenType Tweentype = LeanTweenType.easeOutSine;
    public float delayIfDragged=2f;

    public CouplingGame Game;

    public PointData _pointData;

    public CouplePad [] partners;//1.ML 2.MR 3.CENTER IF MUTATED

    bool isFirstTime = true;

    Color originalColor;


    public void Awake()
    {
        originalColor = GetComponent<Image>().color;

        _transform = GetComponent<RectTransform>();

        // Awake is public, so a later call refreshes the colour and transform but keeps the first
        // recorded position.
        if (isFirstTime)
        {
            isFirstTime = false;
            orignalPos = _transform.anchoredPosition;
        }
    }

    /// <summary>
    /// Undoes the alpha lowering Drag applies on a match, and puts the pad back at its start;
    /// hasMatched is cleared separately by CouplingGame.Reinitialize.
    /// </summary>
    void Reinitialize() {
        GetComponent<Image>().color = originalColor;
        transform.localPosition = orignalPos;
        coupleMade = 0;

    }

    /// <summary>
    /// Reached through CouplingGame.StartGame's BroadcastMessage: it resets the position, reserves
    /// a point and starts the tween chain.
    /// </summary>
    void StartPadsMovement() {
        transform.localPosition = orignalPos;
        getPartnet();

        TweenMe();
    }

    /// <summary>
    /// Each tween ends in onComplete, which starts the next one, so the pad keeps moving until it
    /// is matched or stopMovement cancels the chain.
    /// </summary>
    public void TweenMe() {
        if (!hasMatched)
        {
            LeanTween.move(_transform, _pointData.gameObject.GetComponent<RectTransform>().anchoredPosition, followTime).setEase(Tweentype).setOnComplete(onComplete);
        }
    }

    void onComplete() {
        // Because the point is released before a new one is drawn, the point just reached can be
        // drawn again.
        _pointData.isTaken = false;
        getPartnet();
        TweenMe();
    }

    public void Turn()
    {
        // After Win or Lose, touches no longer count as matches.
        if (!Game.running)
            return;
        Debug.Log("Newly Wed");
        coupleMade++;
        LeanTween.cancel(this.gameObject);
        hasMatched = true;
        LeanTween.cancel(Partner.gameObject);
        LeanTween.cancel(partners[2].gameObject);


        Partner.hasMatched = true;
        partners[2].hasMatched = true;


        // One call adds one move, which CouplingGame compares against targetMoves.
        Game.MoveDone();
    }

    void stopMovement() {
        LeanTween.cancel(gameObject);
    }



    void getPartnet() {

        // Random.Range with int bounds excludes the upper bound, so every point can be chosen.
        // There must be more points than pads, or this loop never ends.
        do { _pointData = Game.Points[Random.Range(0,Game.Points.Length)];
        } while (_pointData.isTaken);

        // The reservation stops other pads from choosing this point until onComplete releases it.
        _pointData.isTaken = true;
    }

    /// <summary>
    /// Picks a new point and restarts the tween from wherever the pad is now, without resetting its
    /// position.
    /// </summary>
    public void getPartnetNew()
    {
        getPartnet();

        TweenMe();
    }

}
