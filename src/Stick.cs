/*
 * One stick in SticksGame. Spawn colours the stick and places it at a random point that keeps a
 * gap from earlier sticks. UpdateCurrentTarget marks it as the next to tap when stickDepth equals
 * the game's target. Tapping the marked stick reports to the game, which moves the target on;
 * tapping any other stick loses the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;


public class Stick : MonoBehaviour {

    public float xPosOffset;
    public float yPosOffset;
    public float xPosBuffer;
    public float yPosBuffer;
    public int stickDepth; //track order, and increment target
    public Color stickColor;
    public bool hasBeenClicked; //prevent exception, if not clicked last, lose.
    public Image StickImage;
    public Button stickButton;
    int currentTarget; //set by controller game script
    public SticksGame gameScript;
    /// <summary>
    /// Starts true and is never set back, so only the first Spawn call searches for a position; a
    /// later call returns the origin.
    /// </summary>
    private bool posNotOkay = true;    

    public Vector3 Spawn(bool rotate, List<Vector3> spawnPositions)
    {
        StickImage.color = stickColor;
        GetComponentInChildren<TrainAccessibility>().Reroll(stickColor.ToString(),stickColor);
        int timesTried = 0;
        int timesBroken = 0;
        Vector3 newPosition = new Vector3(0,0,0);
        while(posNotOkay == true)
        {
            posNotOkay = false;
            newPosition = new Vector3(UnityEngine.Random.Range(-xPosOffset,xPosOffset),UnityEngine.Random.Range(-yPosOffset,yPosOffset),0);

            for(int i=0;i<spawnPositions.Count;i++)
            {           
                float newX = newPosition.x - spawnPositions[i].x;
                float newY = newPosition.y - spawnPositions[i].y;

                if(newX < 0)
                {
                    newX *= -1;
                }
                if(newY < 0)
                {
                    newY *= -1;
                }
                

                // A candidate is rejected when it is too close on either axis, so it must clear
                // both buffers at once. Every 100 rejections timesBroken lowers both buffers by
                // one unit, so the search always ends; with xPosBuffer 50, the x requirement is
                // gone after 5000 rejections.
                if(newX < xPosBuffer - timesBroken || newY < yPosBuffer - timesBroken)
                {
                    i = -1;
                    timesTried++;
                    if(timesTried > 100)
                    {
                        timesBroken++;
                        timesTried = 0;
                    }
                    posNotOkay = true;
                    break;
                }
            }
        }
        
        gameObject.transform.localPosition = new Vector3(newPosition.x,newPosition.y,newPosition.z);
        if(rotate)
        {    
            gameObject.transform.localEulerAngles = new Vector3(0,0,90);
        }
        
        // SticksGame parents the stick while keeping its world scale, so the local scale is reset
        // here.
        gameObject.transform.localScale = new Vector3(1,1,1);
        gameObject.name = "Stick" + stickDepth;
        return newPosition;
    }

    /// <summary>
    /// When the target moves on, a clicked stick is destroyed and an unclicked one stays.
    /// </summary>
    public void UpdateCurrentTarget(int num)
    {
        currentTarget = num;
        if(currentTarget == stickDepth)
        {
            this.gameObject.name = "NextStick";
            stickButton.enabled = true;
            return;
        }
        else
        {
            TweenToDestroy();
        }
    }

    public void TweenToDestroy()
    {
        if(hasBeenClicked)
        {
            Destroy(this.gameObject);
        }
    }

    public void QuickDestroy()
    {
        Destroy(this.gameObject);
    }

    public void WasClicked()
    {
        // The name set in UpdateCurrentTarget is what marks the target stick.
        if(!this.gameObject.name.Contains("Next"))
        {
            gameScript.Lose();
            return;
        }

        gameScript.PlayScoreSfx();
        hasBeenClicked = true;
        gameScript.SendTarget();
    }
}
