/*
 * Uppercases this object's Text after delay seconds, each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextUppperCase:MonoBehaviour 
{

	private Text _text;
	public float delay;
	void OnEnable () {
	Invoke("doCapital",delay);
	}
	
	void doCapital(){
	_text=GetComponent<Text>();
	_text.text=_text.text.ToUpper();
	}
}
