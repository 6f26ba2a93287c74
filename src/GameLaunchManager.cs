using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The launch texts of a minigame panel: the panel that holds them and the detail lines.
/// </summary>
public class GameLaunchManager : MonoBehaviour
{
	public GameObject parentTextsPanel;
	public Text[] detailTexts;
	public string[] details;

	public void HideTexts ()
	{
		parentTextsPanel.SetActive (false);
	}

	public void SetDetailTexts ()
	{
		for (int i = 0; i < detailTexts.Length && i < details.Length; i++)
			detailTexts [i].text = details [i];
	}
}
