/*
 * Menu whose difficulty buttons set the label text to EASY, MEDIUM or HARD; Start shows EASY
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
	public GameObject PowerTapGame, Prisoners, Menu;
	public Text difftext;
	int difflevel;
	void Start () {
		ClickEasy();
	}
	
	public void ClickEasy()
	{
		
		difftext.text = "EASY";
	}
	
	public void ClickMed()
	{
	
		difftext.text = "MEDIUM";
	}
	
	public void ClickHard()
	{
	
		difftext.text = "HARD";
	}
	
	public void ClickPowertap()
	{
	}
	
	public void ClickPrisoner()
	{
	}
}
