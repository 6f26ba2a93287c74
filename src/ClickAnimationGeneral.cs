/*
 * Plays a named Animator state when a button is pressed and, after a quarter second, switches to a
 * matching idle state. It then forwards the configured message names, disables the Animator and
 * blocks repeats for one second. AnimateOnClick starts the sequence, and StopAnimation and
 * Cooldown run later through Invoke, sharing hasBeenClicked as the lock.
 */
using UnityEngine;

public class ClickAnimationGeneral : MonoBehaviour
{
    public Animator animator;
    public string nameOfAnimation;
    public GameProxy gameProxy;
    public GameObject customObject;
    public string actionMessageToProxy;
    public string[] functionsToCall;
    public bool hasBeenClicked;
    float delayTime = 0.25f;

    public void AnimateOnClick()
    {
        // The Animator is re-enabled here because StopAnimation turns it off.
        GetComponent<Animator>().enabled = true;
        animator.Play(nameOfAnimation);
        Invoke("StopAnimation", delayTime);
    }

    void StopAnimation()
    {
        // During the one-second cooldown StopAnimation does nothing: no idle switch and no
        // messages.
        if (!hasBeenClicked)
        {
            // The keyword checks are independent, so a name containing several keywords plays each
            // matching idle in turn and the last one wins; "PressTwoLight" picks
            // ButtonIdleTwoLight.
            if (nameOfAnimation.Contains("One"))
            {
                animator.Play("ButtonIdleOne");
            }

            if (nameOfAnimation.Contains("Two"))
            {
                if (nameOfAnimation.Contains("Light"))
                {
                    animator.Play("ButtonIdleTwoLight");
                }
                else
                {
                    animator.Play("ButtonIdleTwo");
                }
            }

            if (nameOfAnimation.Contains("Three"))
            {
                animator.Play("ButtonIdleThree");
            }

            if (nameOfAnimation.Contains("Four"))
            {
                animator.Play("ButtonIdleFour");
            }
            if (nameOfAnimation.Contains("Five"))
            {
                animator.Play("ButtonIdleFive");
            }

            
            // customObject takes precedence, and gameProxy receives the names only when
            // customObject is unset.
            if (customObject != null)
            {
                for(int i=0;i < functionsToCall.Length; i ++)
                {
                    customObject.BroadcastMessage(functionsToCall[i]);
                }

            }
            else if (gameProxy != null)
            {
                for(int i=0 ; i < functionsToCall.Length; i++)
                {
                    gameProxy.ProxyMessage(functionsToCall[i]);
                }          
            }

            GetComponent<Animator>().enabled = false;
            hasBeenClicked = true;
            Invoke("Cooldown", 1f);
        }
    }


    void Cooldown()
    {
        hasBeenClicked = false;
    }
}
