/*
 * Turns a long, mostly horizontal swipe of the first touch into tutorial paging: a rightward swipe
 * calls onBack, a leftward one calls onNext.
 */
using UnityEngine;

public class SwipeHorizontal : MonoBehaviour
{
    public float minSwipeDistX = 250;
    private Vector2 startPos;
    private Vector2 EndPos;
    private Vector2 direction;
	public TutorailPanelButtons _tutorial;

	void Start ()
	{
	
	}
	
	void Update ()
	{
        if (Input.touchCount > 0){
            if (Input.GetTouch(0).phase == TouchPhase.Began){
                startPos = Input.GetTouch(0).position;

            }
        }

        if (Input.touchCount > 0){
            if (Input.GetTouch(0).phase == TouchPhase.Ended){

                EndPos = Input.GetTouch(0).position;
                direction = EndPos - startPos;

                // With the default 250, a move of (-300, 40) is about 302.7 long and mostly
                // horizontal, so it pages to the next panel.
                if (minSwipeDistX < Vector2.Distance(startPos,EndPos) && Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
                    
				if(direction.x > 0){
					_tutorial.onBack();
				}else{
					_tutorial.onNext();
				}
                  

	                   }
					
                    
             }
        }  
	}
}
