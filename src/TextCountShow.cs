using UnityEngine;
using UnityEngine.UI;

public class TextCountShow : MonoBehaviour {

	public InputField nameText;
	public int maxLenght = 9;
	public Text target;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Characters left. For example, maxLenght 9 with a 4-letter name shows 5.
		target.text= (maxLenght - nameText.text.Length).ToString();

	}
}
