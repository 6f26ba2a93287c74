/*
 * Hides its own GameObject SplashTime seconds after Start, three by default.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour {

    public float SplashTime = 3;
	// Use this for initialization
	void Start () {
	  
	  Invoke("setOff", SplashTime);
	}
	
	void setOff()
	{
		this.gameObject.SetActive(false);
	}
	
}
