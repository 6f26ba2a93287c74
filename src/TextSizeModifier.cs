/*
 * On each enable, estimates the screen's diagonal in inches and picks the normal or big font size
 * for the target text.
 */
using UnityEngine;
using UnityEngine.UI;



public class TextSizeModifier : MonoBehaviour {
    
    public Text textTarget;
    public int normalSize;
    public int bigSize;
    public float smallScreenSizeRange;
    public float largeScreenSizeRange;
	// Use this for initialization
	 void OnEnable () {

        if(textTarget == null){
            textTarget = this.gameObject.GetComponent<Text>();    
        }
        

        float screenInchResolution = Mathf.Sqrt((Screen.width * Screen.width) + (Screen.height * Screen.height));
        // Pixel diagonal divided by dots per inch: 1080x1920 at 440 dpi gives about 2203/440, or
        // roughly 5.0 inches.
        screenInchResolution /= Screen.dpi;

        Debug.Log("Screen in Inch: " + screenInchResolution);

        if(screenInchResolution <= smallScreenSizeRange){
            textTarget.fontSize = normalSize;
        }else if(screenInchResolution >= largeScreenSizeRange){
            textTarget.fontSize = bigSize;
        }



    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
