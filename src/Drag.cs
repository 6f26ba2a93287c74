/*
 * Lets a CouplePad on the same object be dragged, and detects matches through 2D triggers named by
 * their colliders. DragMe follows the pointer while the local isIn flag allows it. Drop restarts
 * wandering if the pad is outside the drop zone. Entering or leaving "Image" grants or removes
 * permission to drag. "DropZone" sets the pad's isIn and checks its partners. Leaving "Frame"
 * forces a drop. When the required pads are all inside, their alpha is lowered and CouplePad.Turn
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class Drag : MonoBehaviour {
    RectTransform rect;
    CouplePad pad;
    /// <summary>
    /// This flag controls whether dragging is allowed while inside the image area; pad.isIn instead
    /// means the pad is inside the drop zone.
    /// </summary>
    bool isIn = true;
    public void Awake() {
        pad = GetComponent<CouplePad>();
        }

	// Use this for initialization
	void Start () {
	    
	}

    public void DragMe() {
        if (isIn)
        {
            LeanTween.cancel(gameObject);
            // The running tween is cancelled first so it does not pull against the drag; z = 10
            // sets the depth ScreenToWorldPoint uses in front of the camera.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void Drop() {
        if (LeanTween.isTweening(gameObject))
        {
            LeanTween.cancel(gameObject);
        }

        // A pad left in the drop zone is not restarted here; the delayed Invoke from
        // OnTriggerEnter2D restarts it.
        if (!pad.isIn)
        {
            Debug.Log("Not IIIIIIN");
            StartTweenAgain();
        }
    }

    void Update()
    {
        // A new touch enables dragging again, even after the pad has left the image area; a
        // finger still held after leaving the frame does not.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) 
        {
            isIn = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Matched pads ignore all triggers.
        if (pad.hasMatched)
            return;

        if (other.gameObject.name.Contains("Image")) {
            isIn = true;
        }

        if (other.gameObject.name.Contains("DropZone"))
        {
            pad.isIn = true;
            if (Game.instance._difficultyManager.isMutated)
            {
                // In mutated mode all three entries of partners must be in the drop zone before
                // the match counts.
                if (pad.partners[0].isIn && pad.partners[1].isIn && pad.partners[2].isIn)
                {
                    Color temp = pad.partners[0].GetComponent<Image>().color;
                    // Lowering alpha by 0.5 (for example 1 to 0.5) marks the matched pads;
                    // CouplePad.Reinitialize restores the colour.
                    temp.a -= .5f;
                    pad.partners[0].GetComponent<Image>().color = temp;
                    temp = pad.partners[1].GetComponent<Image>().color;
                    temp.a -= .5f;
                    pad.partners[1].GetComponent<Image>().color = temp;
                    temp = pad.partners[2].GetComponent<Image>().color;
                    temp.a -= .5f;
                    pad.partners[2].GetComponent<Image>().color = temp;

                    pad.Turn();
                }
            }
        else if (pad.Partner.isIn)
            {

                Color temp = GetComponent<Image>().color;
                temp.a -= .5f;
                GetComponent<Image>().color = temp;
                temp = pad.Partner.GetComponent<Image>().color;
                temp.a -= .5f;

                pad.Partner.GetComponent<Image>().color = temp;

                pad.Turn();
                }
            // After delayIfDragged seconds the wandering restarts; TweenMe does nothing for
            // matched pads, so they stay where they are.
            Invoke("StartTweenAgain", pad.delayIfDragged);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("Name Exit:" + other.gameObject.name);
        if (other.gameObject.name.Contains("DropZone")) {
            Debug.Log("I am Out :(");
            pad.isIn = false;
        }

        if (other.gameObject.name.Contains("Image")) {
            isIn = false;
        }

        // Leaving the frame ends the drag and treats it as a drop.
        if (other.gameObject.name.Contains("Frame")) {
            isIn = false;
            Drop();
        }
    }

    void StartTweenAgain() {
        pad.TweenMe();
    }

}
