/*
 * Locks this button and an optional partner button for a given time, then unlocks both.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDisabler : MonoBehaviour 
{
	public Button otherButton;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
      
	}

    public void setInteractlAble(float time)
    {
        gameObject.GetComponent<Button>().interactable = false;
        if (otherButton != null)
            otherButton.interactable = false;

        // Invoke finds the method by its name string, so renaming setActiveAgain stops the unlock;
        // time is in seconds, e.g. 1.5 re-enables both buttons after 1.5 s.
        Invoke("setActiveAgain", time);

    }

    void setActiveAgain() 
    {
        gameObject.GetComponent<Button>().interactable = true;
        if (otherButton != null)
            otherButton.interactable = true;
    }
}
