/*
 * Moves an obstacle back and forth between two points with LeanTween, and ends the cable game if
 * the pointer touches it during a round. goToEnd and goToStart schedule each other on completion,
 * so the loop runs until it is cancelled.
 */
using UnityEngine;

public class WallMovement : MonoBehaviour
{
    public Transform startPoint, endPoint;
    public CablePlugGame _game;
    public float timeToReach = 1;
    public LeanTweenType tweenType = LeanTweenType.easeInOutExpo;


    void Reinitialize()
    {
        // Cancelling first keeps repeated rounds from stacking several back-and-forth loops on the
        // same object.
        LeanTween.cancel(gameObject);
        goToEnd();
    }
    void goToEnd()
    {
        LeanTween.move(gameObject, endPoint.position, timeToReach).setEase(tweenType).setOnComplete(goToStart);
    }

    void goToStart()
    {
        LeanTween.move(gameObject, startPoint.position, timeToReach).setEase(tweenType).setOnComplete(goToEnd);
    }


    public void pointerEnter()
    {
        if (_game.running)
        {
            _game.failString = "OBSTACLE HIT";
            _game.Turn(false);
        }
    }

}
