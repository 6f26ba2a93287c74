/*
 * Updates a description label when the game's language changes, choosing a mode by the first true
 * flag in the order Description, Special_Description, General_Description. The first mode asks the
 * ScenarioPanel to redraw its titles; the other two fetch text from it and show it upper-cased.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeDescription : MonoBehaviour {
	public bool Description;
	public bool Special_Description;
	public bool General_Description;
	public ScenarioPanel scenarios;

	void OnEnable () {
		Game.OnChangeLanguage += SetLanguage;
	}

	void OnDisable () {
		Game.OnChangeLanguage -= SetLanguage;
	}

	void SetLanguage()
	{
		// Nothing happens while the object is inactive or when no flag is set.
		if (gameObject.activeInHierarchy) {
			if (Description) {
				scenarios.Updatetitles ();
			} else if (Special_Description) {
				specialDesc ();
			} else if(General_Description) {
				General_Desc();
			}
			
		}
	}

	void specialDesc()
	{
		string Desc = scenarios.SS_desc_update ();
		if (gameObject.activeInHierarchy) {
						GetComponent<Text> ().text = Desc.ToUpper ();
				}
	}

	void General_Desc()
	{
		string Desc=scenarios.General_desc_update ();
		if (gameObject.activeInHierarchy) {
			GetComponent<Text> ().text = Desc.ToUpper ();
				}
	}
}
