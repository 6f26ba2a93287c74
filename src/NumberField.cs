/*
 * A stepper for an integer clamped to [minimum, maximum], 3 to 6 by default. Each change clamps
 * the value, disables and greys out the button at whichever limit is reached, displays the number,
 * and sends OnNumberFieldUpdated with it to this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberField: MonoBehaviour{
	
	public int currentValue;
	public Text valueDisplay;
	public Button plusButton;
	public Button minusButton;
	public Color active,inactive;
	
	public bool limit=true;
	public int minimum=3;
	public int maximum=6;
	
	void Start(){
		CheckBounds();
		DisplayValue();
	}
	
	public void Increment(){
		currentValue+=1;
		CheckBounds();
		DisplayValue();
	}
	
	public void Decrement(){
		currentValue-=1;
		CheckBounds();
		DisplayValue();
	}
	
	private void DisplayValue(){
		valueDisplay.text=currentValue.ToString();
		// SendMessage without options requires a receiver, so Unity logs an error if no component
		// here has OnNumberFieldUpdated.
		SendMessage("OnNumberFieldUpdated",currentValue);
	}
	
	private void CheckBounds(){
		if(currentValue<minimum)
			currentValue=minimum;
		
		if(currentValue>maximum)
			currentValue=maximum;
		
		// At a limit, the button text turns white on the inactive colour; otherwise it is black on
		// the active colour. For example, value 6 with maximum 6 disables plus.
		if(currentValue==minimum){
			minusButton.interactable=false;
			minusButton.GetComponent<Image>().color=inactive;
			minusButton.GetComponentInChildren<Text>().color=Color.white;
		}
		else{
			minusButton.interactable=true;
			minusButton.GetComponent<Image>().color=active;
			minusButton.GetComponentInChildren<Text>().color=Color.black;
		}
		
		if(currentValue==maximum){
			
			plusButton.interactable=false;
			plusButton.GetComponent<Image>().color=inactive;
			plusButton.GetComponentInChildren<Text>().color=Color.white;
		}
		else{
			plusButton.interactable=true;
			plusButton.GetComponent<Image>().color=active;
			plusButton.GetComponentInChildren<Text>().color=Color.black;
		}
	}
}
