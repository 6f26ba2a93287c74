using UnityEngine;

public class SetOffBars : MonoBehaviour {

	// Use this for initialization
	void Start () {	    
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Empty handler. Keep the public name if tween or UI events refer to it.
    /// </summary>
    public void OnTweenDone() {
     
    }

}
